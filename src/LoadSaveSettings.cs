/*
 * Saves and loads AppSettings as XML in one fixed file under Application.persistentDataPath.
 * Saving overwrites the file on each call. Loading returns null when the file is missing or its
 * content cannot be deserialized into AppSettings.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class AppSettings {
	public bool lockRotation;
	public bool autoConnect;
	public bool showStatusBar;
}

[Serializable]
public class ServerHistory {
	public bool lockRotation;
	public bool autoConnect;
	public bool showStatusBar;
}

public class LoadSaveSettings : MonoBehaviour {

	public void SaveAppSettings(AppSettings data) {		
		if(Debug.isDebugBuild) Debug.Log("Saving settings 01 ...");

		XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
		// File.Create truncates any existing file. The finally block closes the stream even if
		// serialization throws.
		FileStream fileStream = File.Create(Application.persistentDataPath+Path.DirectorySeparatorChar+"EvvezoSwarm.dat");
		try {
			serializer.Serialize(fileStream, data);
		} finally {
			fileStream.Close();
		}

        if (Debug.isDebugBuild) Debug.Log("Saving settings 02 ...");
	}

	public AppSettings LoadAppSettings() {
		if(Debug.isDebugBuild) Debug.Log("Loading settings 01 ...");
		if(File.Exists(Application.persistentDataPath+Path.DirectorySeparatorChar+"EvvezoSwarm.dat")) {
			XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
			FileStream fileStream = File.Open(Application.persistentDataPath+Path.DirectorySeparatorChar+"EvvezoSwarm.dat", FileMode.Open);
			AppSettings data = null;
			try {
				XmlTextReader reader = new XmlTextReader(fileStream);
				// A null resolver keeps the reader from fetching external resources, such as DTDs,
				// that the file refers to.
				reader.XmlResolver = null;
				data = (AppSettings) serializer.Deserialize(reader);
			} catch (InvalidOperationException) {
				data = null;
			} finally {
				fileStream.Close();
			}
            if (Debug.isDebugBuild) Debug.Log("Loading settings 02 ...");
			return data;
		}
        if (Debug.isDebugBuild) Debug.Log("Loading settings 03 ...");
		return null;
	}
}

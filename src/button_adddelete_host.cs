/*
 * Logs a message in debug builds on press, then runs ConnectionButton's inherited press handling.
 */
using UnityEngine;

public class button_adddelete_host : ConnectionButton {
	
	protected override void DoOnPressInternal() {
        if (Debug.isDebugBuild) Debug.Log("PRESS INTERNAL ADD DEL HOST");
		base.DoOnPressInternal ();
	}
}

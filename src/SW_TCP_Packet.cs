/*
 * Holds one fixed-size TCP message and converts it to and from a flat byte array. The
 * parameterless constructor fills in the client's header defaults and copies this device's ID and
 * name from SW_NetworkManager. The bool overload can instead hand back zeroed arrays for a packet
 * that FromBuffer will fill. ToBuffer and FromBuffer walk the same layout in the same order: ten
 * 4-byte unsigned header fields, then the device ID, model, manufacturer and data arrays at one
 * byte per char. Both ends must therefore agree on the NETWORK_GLOBALS sizes.
 */
using UnityEngine;
using System;
using System.Text;

public class SW_TCP_Packet{
	public uint tcp_packet_type; 
	public uint tcp_packet_index;
	public uint tcp_packet_index_max;
	public uint messageType;
	public uint fastDataId;
	public uint clientKnownFromServer;
	public uint len;
	public uint packetId_softwareLicensee;
	public uint packetId_type;
	public uint versionNumber;
	/// <summary>
	/// Each char array has a fixed length from NETWORK_GLOBALS, and that full length is always
	/// written and read, whatever text it holds.
	/// </summary>
	public char[] deviceID;
	/// <summary>
	/// deviceModel is filled only by FromBuffer; a packet built locally sends it as zero bytes.
	/// </summary>
	char[] deviceModel;
	public char[] deviceManufacturer;
	public char[] data;
	
	/// <summary>
	/// this() always runs first, so even with false the device ID and name are copied before the
	/// arrays are replaced by fresh zero-filled ones of the same sizes, leaving nothing of this
	/// device in them.
	/// </summary>
	public SW_TCP_Packet(bool initialize) : this() {
		if(initialize){
			// this() has set the header fields and the arrays
		}else{
			data = new char[NETWORK_GLOBALS.TCP_DATA_SIZE];
			deviceID = new char[NETWORK_GLOBALS.SYSTEM_ID_SIZE];
			deviceManufacturer = new char[NETWORK_GLOBALS.PROP_VALUE_MAX];
			deviceModel = new char[NETWORK_GLOBALS.PROP_VALUE_MAX];
		}
	}
	
    public SW_TCP_Packet() { 	
		tcp_packet_type = 0;
		fastDataId = 0;
		data = new char[NETWORK_GLOBALS.TCP_DATA_SIZE];
		deviceID = new char[NETWORK_GLOBALS.SYSTEM_ID_SIZE];
		deviceModel = new char[NETWORK_GLOBALS.PROP_VALUE_MAX];
		deviceManufacturer = new char[NETWORK_GLOBALS.PROP_VALUE_MAX];
		messageType = 19998;
		clientKnownFromServer = 2;
		packetId_softwareLicensee = NETWORK_GLOBALS.LICENSEE_IDENTIFIER_EVVEZO;
		packetId_type = NETWORK_GLOBALS.PACKET_ID_TYPE_CLIENT;
		versionNumber = NETWORK_GLOBALS.PG2_SOFTWARE_VERSION_NUMBER;
		// Copies exactly SYSTEM_ID_SIZE chars with no length check, so SW_NetworkManager.deviceID
		// must hold at least that many.
		for (int i = 0; i < NETWORK_GLOBALS.SYSTEM_ID_SIZE; i++) {
			deviceID[i] = SW_NetworkManager.deviceID[i];
		}
		deviceManufacturer.Initialize();
		data.Initialize();
		// The name is cut to PROP_VALUE_MAX chars; a shorter name leaves the remaining slots as
		// '\0' from the fresh array.
		for (int i = 0; i < NETWORK_GLOBALS.PROP_VALUE_MAX && i < SW_NetworkManager.deviceName.Length; i++) {
			deviceManufacturer[i] = SW_NetworkManager.deviceName[i];
		}
	}	
	
	/// <summary>
	/// Writes from pos onward and returns the byte count, 40 + SYSTEM_ID_SIZE + 2 × PROP_VALUE_MAX
	/// + TCP_DATA_SIZE; the buffer must have that much room past pos or the indexing throws.
	/// </summary>
	public int ToBuffer(byte[] buffer, int pos)	{		
		int bufferPos = pos;
        byte[] fieldBytes = null;
    
		// BitConverter writes each uint as 4 bytes in the platform's byte order, and FromBuffer
		// reads them back in that same order.
		fieldBytes = BitConverter.GetBytes(tcp_packet_type);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();

		fieldBytes = BitConverter.GetBytes(tcp_packet_index);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();
        
        fieldBytes = BitConverter.GetBytes(tcp_packet_index_max);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();
        
        fieldBytes = BitConverter.GetBytes(messageType);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();
        
        fieldBytes = BitConverter.GetBytes(fastDataId);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();
        
        fieldBytes = BitConverter.GetBytes(clientKnownFromServer);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();
    
        fieldBytes = BitConverter.GetBytes(len);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();
    
        fieldBytes = BitConverter.GetBytes(packetId_softwareLicensee);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();
    
        fieldBytes = BitConverter.GetBytes(packetId_type);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();

    	fieldBytes = BitConverter.GetBytes(versionNumber);
        for (int i = 0; i < fieldBytes.Length; i++)
            buffer[bufferPos++] = fieldBytes[i];
        fieldBytes.Initialize();

		// Each char is UTF-8 encoded and only its first byte kept, giving one byte per slot; an
		// ASCII char such as 'A' becomes its own code 0x41, and '\0' padding becomes 0.
		for (int i = 0; i < NETWORK_GLOBALS.SYSTEM_ID_SIZE; i++)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(deviceID[i].ToString());
            buffer[bufferPos++] = bytes[0];
        }

		for (int i = 0; i < NETWORK_GLOBALS.PROP_VALUE_MAX; i++)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(deviceModel[i].ToString());
            buffer[bufferPos++] = bytes[0];
        }
		for (int i = 0; i < NETWORK_GLOBALS.PROP_VALUE_MAX; i++)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(deviceManufacturer[i].ToString());
            buffer[bufferPos++] = bytes[0];
        }
		for (int i = 0; i < NETWORK_GLOBALS.TCP_DATA_SIZE; i++)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data[i].ToString());
            buffer[bufferPos++] = bytes[0];
        }
        return bufferPos - pos;
	}
	
	/// <summary>
	/// Copies up to TCP_DATA_SIZE chars and returns how many it copied; "I WANNA CONNECT" yields 15
	/// when the array holds at least that many. Slots past the copied text keep what they held, so
	/// a reused packet given a shorter string keeps the old tail, and a null string throws.
	/// </summary>
	public int setData(string str){
		int i;
		for(i = 0; i < NETWORK_GLOBALS.TCP_DATA_SIZE && i < str.Length; i++){
			data[i] = str[i];
		}
		return i;
	}	
	
	
    /// <summary>
    /// Reads the layout written by ToBuffer starting at pos and overwrites every field; nothing is
    /// returned. A buffer shorter than a full packet past pos throws IndexOutOfRangeException
    /// partway, with the fields read so far already changed.
    /// </summary>
    public void FromBuffer(byte[] buffer, int pos){
    	buffer.Initialize();
    	int bufferPos = pos;
    	byte[] fieldBytes = null;
    
		// GetBytes on the current value only supplies a 4-byte array of the right size; its
		// contents are overwritten from the buffer before conversion.
		fieldBytes = BitConverter.GetBytes(tcp_packet_type);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        tcp_packet_type = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
		
		fieldBytes = BitConverter.GetBytes(tcp_packet_index);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        tcp_packet_index = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
		
		fieldBytes = BitConverter.GetBytes(tcp_packet_index_max);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        tcp_packet_index_max = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();

		
		
		fieldBytes = BitConverter.GetBytes(messageType);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        messageType = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
    
        fieldBytes = BitConverter.GetBytes(fastDataId);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        fastDataId = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
        
		fieldBytes = BitConverter.GetBytes(clientKnownFromServer);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        clientKnownFromServer = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
        
        fieldBytes = BitConverter.GetBytes(len);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        len = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
        
        fieldBytes = BitConverter.GetBytes(packetId_softwareLicensee);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        packetId_softwareLicensee = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
        
        fieldBytes = BitConverter.GetBytes(packetId_type);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        packetId_type = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();

        fieldBytes = BitConverter.GetBytes(versionNumber);
        for (int i = 0; i < fieldBytes.Length; i++)
            fieldBytes[i] = buffer[bufferPos++];
        versionNumber = BitConverter.ToUInt32(fieldBytes, 0);
		fieldBytes.Initialize();
        
		// Each byte becomes one char, the reverse of ToBuffer for ASCII bytes.
		for (int i = 0; i < NETWORK_GLOBALS.SYSTEM_ID_SIZE; i++)
        {
            deviceID[i] = (char)buffer[bufferPos++];
        }
       
		for (int i = 0; i < NETWORK_GLOBALS.PROP_VALUE_MAX; i++)
        {
            deviceModel[i] = (char)buffer[bufferPos++];
        }
		for (int i = 0; i < NETWORK_GLOBALS.PROP_VALUE_MAX; i++)
        {
            deviceManufacturer[i] = (char)buffer[bufferPos++];
        }
		for (int i = 0; i < NETWORK_GLOBALS.TCP_DATA_SIZE; i++)
        {
            data[i] = (char)buffer[bufferPos++];
        }
	}   	
}

/*
 * Converts a packet to and from a byte buffer in a fixed layout. First come eight uint fields,
 * each written with BitConverter in the machine's byte order. The boolean is stored as 0 or 1.
 * Then come the three char arrays, one byte per char. ToBuffer and FromBuffer walk the same order,
 * so the size is always 32 + SYSTEM_ID_SIZE + PROP_VALUE_MAX + UDP_DATA_SIZE bytes. The
 * parameterless constructor fills the header values and device fields, while the bool constructor
 * only allocates the arrays.
 */
using System;

/// <summary>
/// A discovery, ping or data packet, laid out like SW_TCP_Packet: the numbers, then the sender's
/// id, its name and the data, one byte a character.
/// </summary>
public class SW_UDP_Packet{
	public uint message;
	public uint packetId_protocol;
	public uint packetId_type;
	public uint packetId_softwareLicensee;
	public uint versionNumber;
	public uint idFunction;
	public uint receivedFromClientWithIP;
	public bool clientGotReplyFromServer;
	public char[] deviceID;
	public char[] deviceManufacturer;
	public char[] data;

	public SW_UDP_Packet(bool initialize){
		deviceID = new char[NETWORK_GLOBALS.SYSTEM_ID_SIZE];
		deviceManufacturer = new char[NETWORK_GLOBALS.PROP_VALUE_MAX];
		data = new char[NETWORK_GLOBALS.UDP_DATA_SIZE];
	}

	public SW_UDP_Packet() : this(false) {
		packetId_protocol = NETWORK_GLOBALS.PACKET_ID_PROTOCOL_UDP;
		packetId_type = NETWORK_GLOBALS.PACKET_ID_TYPE_CLIENT;
		packetId_softwareLicensee = NETWORK_GLOBALS.LICENSEE_IDENTIFIER_EVVEZO;
		versionNumber = NETWORK_GLOBALS.PG2_SOFTWARE_VERSION_NUMBER;
		// Copies at most SYSTEM_ID_SIZE chars. With a shorter device ID, the remaining slots stay
		// '\0'.
		for (int i = 0; i < NETWORK_GLOBALS.SYSTEM_ID_SIZE && i < SW_NetworkManager.deviceID.Length; i++) {
			deviceID[i] = SW_NetworkManager.deviceID[i];
		}
		for (int i = 0; i < NETWORK_GLOBALS.PROP_VALUE_MAX && i < SW_NetworkManager.deviceName.Length; i++) {
			deviceManufacturer[i] = SW_NetworkManager.deviceName[i];
		}
	}

	/// <summary>
	/// The buffer must have room from pos for the full layout, or CopyTo or the indexing throws.
	/// Returns the number of bytes written.
	/// </summary>
	public int ToBuffer(byte[] buffer, int pos){
		int bufferPos = pos;
		uint[] numbers = { message, packetId_protocol, packetId_type, packetId_softwareLicensee,
			versionNumber, idFunction, receivedFromClientWithIP, clientGotReplyFromServer ? 1u : 0u };
		foreach(uint number in numbers){
			BitConverter.GetBytes(number).CopyTo(buffer, bufferPos);
			bufferPos += 4;
		}
		foreach(char[] chars in new char[][] { deviceID, deviceManufacturer, data }){
			for (int i = 0; i < chars.Length; i++) {
				// The byte cast keeps only the low 8 bits, so a char above 255 loses its high
				// byte.
				buffer[bufferPos++] = (byte)chars[i];
			}
		}
		return bufferPos - pos;
	}

	/// <summary>
	/// Reads exactly as many bytes as each array already holds, so the arrays must have been
	/// allocated by a constructor.
	/// </summary>
	public void FromBuffer(byte[] buffer, int pos){
		int bufferPos = pos;
		uint[] numbers = new uint[8];
		for(int i = 0; i < numbers.Length; i++){
			numbers[i] = BitConverter.ToUInt32(buffer, bufferPos);
			bufferPos += 4;
		}
		message = numbers[0];
		packetId_protocol = numbers[1];
		packetId_type = numbers[2];
		packetId_softwareLicensee = numbers[3];
		versionNumber = numbers[4];
		idFunction = numbers[5];
		receivedFromClientWithIP = numbers[6];
		// Any non-zero value counts as true.
		clientGotReplyFromServer = numbers[7] != 0;
		foreach(char[] chars in new char[][] { deviceID, deviceManufacturer, data }){
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)buffer[bufferPos++];
			}
		}
	}
}

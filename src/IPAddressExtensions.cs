using System.Net;

/// <summary>
/// Address tests of the network classes.
/// </summary>
public class IPAddressExtensions {
	/// <summary>
	/// True when b lies in the subnet of a, using the mask of the used network interface that owns a
	/// (255.255.255.0 when none does).
	/// </summary>
	public static bool ipInSameNetwork(IPAddress a, IPAddress b){
		IPAddress mask = IPAddress.Parse("255.255.255.0");
		foreach(infoNetworkInterface eachInterface in NETWORK_GLOBALS.networkInterfaces){
			if(eachInterface.networkIP.Equals(a)){
				mask = eachInterface.mask;
			}
		}
		byte[] bytesA = a.GetAddressBytes();
		byte[] bytesB = b.GetAddressBytes();
		byte[] bytesMask = mask.GetAddressBytes();
		if(bytesA.Length != bytesMask.Length || bytesB.Length != bytesMask.Length){
			return false;
		}
		for(int i = 0; i < bytesMask.Length; i++){
			if((bytesA[i] & bytesMask[i]) != (bytesB[i] & bytesMask[i])){
				return false;
			}
		}
		return true;
	}
}

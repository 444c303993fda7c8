using UnityEngine;
using System.Threading;

/// <summary>
/// Hands the product-data XML received from the server to ManagerWeldabexSettings, each document
/// once, and keeps the auto-connect choice.
/// </summary>
public class SW_Actions : MonoBehaviour {
	private string productData = string.Empty;

	/// <summary>
	/// Called by SW_NetworkManager's receive thread with each document; a newer one replaces one
	/// not yet fetched.
	/// </summary>
	public void setProductData(string data){
		Interlocked.Exchange(ref productData, data);
	}

	/// <summary>
	/// The document received since the last call, or "" when none arrived.
	/// </summary>
	public string getProductData(){
		return Interlocked.Exchange(ref productData, string.Empty);
	}

	public void setAutoConnectValue(bool value){
		if(NETWORK_GLOBALS.serverList != null){
			NETWORK_GLOBALS.serverList.autoConnect = value;
		}
	}
}

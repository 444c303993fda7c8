using System.Net;

/// <summary>
/// A PC server found by discovery, added by address or read back from the saved data: its address,
/// name and id, and whether it answers, is paired, is wanted or is to be saved.
/// </summary>
public class SW_Server {
	public IPAddress IP;
	public string idServer;
	public bool active;
	public bool connected;
	public bool wantConnect;
	public bool saveIt;
	public byte friendship;
	public float lastPacket_UDP;

	// names arrive zero-padded from the packets
	private string name = string.Empty;
	public string Name {
		get { return name; }
		set { name = (value == null) ? string.Empty : value.TrimEnd('\0'); }
	}

	public SW_Server(IPAddress ip, string name, char[] id, bool active){
		IP = ip;
		Name = name;
		idServer = new string(id);
		this.active = active;
	}
}

/*
 * Keeps one TCP connection to a server's TCP_PORT through SocketAsyncEventArgs calls that the
 * calling thread waits on, so each call blocks until done or timed out. connectTCP opens the
 * socket, then connectToServer sends an SW_TCP_Packet carrying the text "I WANNA CONNECT". Update
 * later reads whatever has arrived through Receive and returns it as a string. connectReady and
 * status track the state, and the static operationComplete event is shared by every instance and
 * every operation, so only one wait should be in progress at a time.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;

public class SW_TCP_WP8 {

	private const Int32 TIMEOUT_MILLISECONDS = 500;
    private const Int32 MAX_BUFFER_SIZE = 2048;
   	
	private Socket socketWP8;
	/// <summary>
	/// Reused for every outgoing packet; TCP_PACKET_SIZE must be at least the length
	/// SW_TCP_Packet.ToBuffer writes.
	/// </summary>
	private byte[] dataBuffer=new byte[NETWORK_GLOBALS.TCP_PACKET_SIZE];
    private static ManualResetEvent operationComplete = new ManualResetEvent(false);

	public byte status { get; set; }
	public bool connectReady { get; set; }
	
	
	public SW_TCP_WP8() { 		
		socketWP8 = null;
	}
	
	private static float timeLeftAlive = 0;
	
	/// <summary>
	/// Drops the current connection state first if one is marked ready, then returns setupSocket's
	/// result, EXIT_SUCCESS or EXIT_FAILURE.
	/// </summary>
	public int connectTCP(IPAddress ip){
		if(connectReady == true){
			disconnectTCP(true);
		}
		return setupSocket(ip);
	}

	/// <summary>
	/// Only clears status and connectReady; the socket itself stays open until OnDestroy closes it.
	/// </summary>
	public void disconnectTCP(Boolean serverActive = false){
		if(connectReady == false){
			return;	
		}
		
		status = 0;
		
		connectReady = false;
		
	}
	
	private int setupSocket(IPAddress ip){
		socketWP8 = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		SocketAsyncEventArgs socketEventArg = new SocketAsyncEventArgs();
		IPEndPoint remoteEndPoint = new IPEndPoint(ip , NETWORK_GLOBALS.TCP_PORT);
		
		// Inline event handler for the Completed event.
        // Note: This even handler was implemented inline in order to make 
        // this method self-contained.
        socketEventArg.RemoteEndPoint = remoteEndPoint;
        socketEventArg.Completed += new EventHandler<SocketAsyncEventArgs>(delegate(object s, SocketAsyncEventArgs e)
        {
            operationComplete.Set();
        });

        // Sets the state of the event to nonsignaled, causing threads to block
        operationComplete.Reset();
		
		// Completed is raised only when the connect does not finish at once
		bool pending = socketWP8.ConnectAsync(socketEventArg);

        // Block the UI thread for a maximum of 5000 milliseconds.
        // If the socket has not connected by then, report failure
        if(pending) operationComplete.WaitOne(5000);
		// Checked on both paths: after a synchronous finish, or after the wait ended through
		// Completed or the 5000 ms limit.
		if(!socketWP8.Connected) return NETWORK_GLOBALS.EXIT_FAILURE;
			
		// connectReady is set before connectToServer because it refuses to send otherwise; its
		// result is not used, so success here means only that the socket connected.
		connectReady = true;
		connectToServer();
		return NETWORK_GLOBALS.EXIT_SUCCESS;
	}
	
	
	private int connectToServer(){
		if(connectReady == false){
			return NETWORK_GLOBALS.EXIT_FAILURE;
		}
		if(socketWP8 != null) {
			SocketAsyncEventArgs socketEventArg = new SocketAsyncEventArgs();
            socketEventArg.RemoteEndPoint = socketWP8.RemoteEndPoint;
            socketEventArg.UserToken = null;

            // Inline event handler for the Completed event.
            // Note: This even handler was implemented inline in order to make this method self-contained.
            socketEventArg.Completed += new EventHandler<SocketAsyncEventArgs>(delegate(object s, SocketAsyncEventArgs e) {
                operationComplete.Set();
            });
			
			SW_TCP_Packet packet = new SW_TCP_Packet();
			packet.setData("I WANNA CONNECT");
			// status 2 marks that the handshake packet is being sent; disconnectTCP sets it back
			// to 0.
			status = 2;
			// ToBuffer returns the packet's byte length, so only the filled part of dataBuffer is
			// sent.
			int len = packet.ToBuffer(dataBuffer, 0);
			socketEventArg.SetBuffer(dataBuffer, 0, len);

            // Sets the state of the event to nonsignaled, causing threads to block
            operationComplete.Reset();

            // Make an asynchronous Send request over the socket
            socketWP8.SendAsync(socketEventArg);

            // Block the UI thread for a maximum of TIMEOUT_MILLISECONDS milliseconds.
            // If no response comes back within this time then proceed
            operationComplete.WaitOne(TIMEOUT_MILLISECONDS);
		}else{
			return NETWORK_GLOBALS.EXIT_FAILURE;	
		}
		
		// Reached whether or not the send finished within TIMEOUT_MILLISECONDS, including when
		// SendAsync completed at once and Completed never fired.
		return NETWORK_GLOBALS.EXIT_SUCCESS;
	}
	
	/// <summary>
	/// Blocks until one receive finishes and returns at most MAX_BUFFER_SIZE bytes decoded as
	/// UTF-8, with '\0' padding trimmed from both ends. On a socket error it returns the error's
	/// name, and with no socket a fixed message, so data, error names and status text all arrive in
	/// the same string.
	/// </summary>
	public string Receive() {
		
		string response = "Operation Timeout";
        // We are receiving over an established socket connection
        if (socketWP8 != null){
			// Create SocketAsyncEventArgs context object
	        SocketAsyncEventArgs socketEventArg = new SocketAsyncEventArgs();
	        socketEventArg.RemoteEndPoint = socketWP8.RemoteEndPoint;
	
	        // Setup the buffer to receive the data
	        socketEventArg.SetBuffer(new Byte[MAX_BUFFER_SIZE], 0, MAX_BUFFER_SIZE);
	
	        // Inline event handler for the Completed event.
            // Note: This even handler was implemented inline in order to make 
            // this method self-contained.
            EventHandler<SocketAsyncEventArgs> onReceived = delegate(object s, SocketAsyncEventArgs e)
            {
                if (e.SocketError == SocketError.Success)
                {
                    // Retrieve the data from the buffer
                    response = Encoding.UTF8.GetString(e.Buffer, e.Offset, e.BytesTransferred);
                    response = response.Trim('\0');
                }
                else
                {
                    response = e.SocketError.ToString();
                }

                operationComplete.Set();
            };
            socketEventArg.Completed += onReceived;
			
			// Sets the state of the event to nonsignaled, causing threads to block
            operationComplete.Reset();

            // Make an asynchronous Receive request over the socket; data already waiting
            // completes it at once, without raising Completed
            if (!socketWP8.ReceiveAsync(socketEventArg)) onReceived(socketWP8, socketEventArg);

            // Block the calling thread until the receive completes; closing the socket ends it
            operationComplete.WaitOne();
        }else{
            response = "Socket is not initialized";
		}
        
        return response;
	}
	public void OnGUI(){
		GUIStyle gui = new GUIStyle();
		gui.alignment = TextAnchor.UpperLeft;
	}
	public void OnEnable(){
		// timeLeftAlive is static, so only the first enable across all instances seeds the
		// lifesignal countdown.
		if(timeLeftAlive == 0){
			timeLeftAlive = NETWORK_GLOBALS.TCP_SENDER_LIFESIGNAL_TIMER;
		}
	}

	// receives only what has arrived, so a frame never waits, and hands it to the caller
	public string Update(){
		return (socketWP8 != null && socketWP8.Available > 0) ? Receive() : string.Empty;
	}
	public void OnDestroy(){
		disconnectTCP();
		// disconnectTCP clears the flags first; the null check covers an instance that never
		// connected.
		if(socketWP8 != null){
			socketWP8.Close();
		}
	}
	private bool timeleftAliveSignal(){
		// Passes the static countdown by reference so SW_Utilities.timeLeft can update it in
		// place.
		return SW_Utilities.timeLeft(ref timeLeftAlive, NETWORK_GLOBALS.TCP_SENDER_LIFESIGNAL_TIMER);
	}
	
	
}

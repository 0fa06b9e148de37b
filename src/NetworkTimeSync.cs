using UnityEngine;

[RequireComponent(typeof (NetworkView))]
public class NetworkTimeSync : MonoBehaviour
{

	// The server's time is shared in a static property
	public static NetworkTimeSync instance;
	private float deltaTime = 0;
	public static float time;
	public float netTime;
	public float lastUpdate;
	public float syncRate = 3f;
	protected float lastUpdateTime;
	// Sets up our static reference and our deltaTime offset value

	void Awake ()
	{
		instance = this;

		// Setting this to minus Network.time makes the shared time start near zero on this
		// machine.
		deltaTime = -(float)Network.time;
	}
	
	void OnServerInitialized ()
	{
	
	}

	void OnConnectedToServer ()
	{
		// When the client connects we want to get the server time as soon as possible
		// so that the client is synced with the server
		
		this.GetComponent<NetworkView> ().RPC ("GetServerTime", RPCMode.Server);
		lastUpdate = Time.time;
	}
	

	// Here we calculate the current time from the server
	// and save it to our static property
	// Note: this will be accurate on the server, but will vary on the client
	
	void Update ()
	{
		// On the server this is its own time; on a client it is the estimated server time.
		time = (float)(Network.time + deltaTime);
		netTime = time;

		// When we are a client, and at a set interval, 
		// we need to resync our time with that of our server
		// in case our times are becoming inaccurate

		if (Network.isClient) {
			// Resyncs every syncRate seconds, but only on clients.
			if (Time.time - syncRate > lastUpdate) {
				this.GetComponent<NetworkView> ().RPC ("GetServerTime", RPCMode.Server);
				lastUpdate = Time.time;
			}
		}
	}
	
	
	[RPC]
	void GetServerTime (NetworkMessageInfo info)
	{
		// Replies with the server's own shared time, sent only to the client that asked.
		this.GetComponent<NetworkView> ().RPC ("SetDeltaTime", info.sender, time);
	}
	
	
	// Our client's delta time is accurate by this
	// calculation. We take the server's time and compare it to our time with
	// compensation for our latency
	
	
	[RPC]
	void SetDeltaTime (float serverTime, NetworkMessageInfo info)
	{
		
		// Adds half the round trip to make up for one-way latency. For example, a reply 0.2s after
		// the request adds 0.1s to serverTime. This assumes lastUpdate was set when the request
		// was sent, which holds for every request.
		deltaTime = (float)(serverTime + (Time.time - lastUpdate) / 2 - Network.time);
		lastUpdateTime = (float)Network.time + deltaTime;
	}

	// Allows us to convert the client's timestamp from the server
	// to account for the deltaTime of our client
	
	public static float ConvertTimestamp (double timestamp)
	{
		// How long ago the timestamp was taken, measured by the local network clock.
		float delta = (float)(Network.time - timestamp);

		return time - delta;
	}
}

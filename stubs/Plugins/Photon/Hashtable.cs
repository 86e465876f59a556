// Stand-in for Photon's Hashtable: a plain System.Collections.Hashtable.
namespace ExitGames.Client.Photon
{
	public class Hashtable : System.Collections.Hashtable
	{
	}
}

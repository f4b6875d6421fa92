// Stand-in for the Internet Reachability Verifier asset: internet is the device's reachability.
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
}

public static class SkeletonIRVExample
{
	public static bool HasInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}

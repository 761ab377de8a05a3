// Stand-in for the ad services, which are not rebuilt here: it shows no ad and prints each request
// on one line.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show(string placementId) => Console.WriteLine("Ad: show " + placementId);

		public static class Banner
		{
			public static void Show(string placementId) => Console.WriteLine("Ad: banner " + placementId);
			public static void Hide() => Console.WriteLine("Ad: banner hidden");
		}
	}
}

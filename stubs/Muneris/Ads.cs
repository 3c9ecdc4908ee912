// Stand-in for the Muneris SDK banner ads and takeovers: none is ever available or loaded.
using System;
using Muneris.NativeUIView;

namespace Muneris.BannerAd {
	public enum BannerSize { Size728x90, Size320x50 }

	public class BannerAdEvent {}
	public class BannerAdException : Exception {}

	public class BannerAdView {
		public void Show (UIPosition position) {}
		public void Hide () {}
		public void Remove () {}
	}

	public class BannerAdResponse {
		public BannerAdView BannerAdView;
	}

	public interface IBannerAdCallback : IMunerisCallback {}

	public static class BannerAds {
		public static void RegisterBannerAd (BannerSize size) {}
		public static void RegisterBannerAd (string zone, BannerSize size) {}
	}
}

namespace Muneris.Takeover {
	public class TakeoverEvent {}
	public class TakeoverException : Exception {}

	public class TakeoverAvailability {
		public int? AvailableCount = 0;
	}

	public interface ITakeoverCallback : IMunerisCallback {}

	public static class Takeovers {
		public static bool ShowBuiltinUI;
		public static TakeoverAvailability CheckAvailability (string zone) { return new TakeoverAvailability(); }
	}
}

/*
 * Callback contract for product and package queries: each method gets the queried list and a
 * VirtualStoreException together.
 */
using System.Collections.Generic;
namespace Muneris.VirtualStore
{
	/// <summary>
	/// Names the Android, iOS and Unity classes paired with this interface.
	/// </summary>
	[MunerisInterfaceAttribute(AndroidProxyClass = "muneris.unity.androidbridge.virtualstore.VirtualStoreCallbackProxy",
	 IosProxyClass = "MunerisUnityVirtualStoreCallbackProxy",
	 UnityHandlerClass = "Muneris.VirtualStore.VirtualStoreUnityMessageHandler")]
	public interface IVirtualStoreCallback:IMunerisCallback
	{
		void OnProductsQuery(List<Product> products, VirtualStoreException exception);
		void OnProductPackagesQuery(List<ProductPackage> productPackages, VirtualStoreException exception);
	}
}

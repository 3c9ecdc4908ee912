// Stand-in for the Muneris SDK virtual store: a fixed catalog; purchases answer unpaid unless a test sets StandIn.SetPaid(true).
using System;
using System.Collections.Generic;

namespace Muneris.VirtualStore {
	public class VirtualStoreException : Exception {
		public VirtualStoreException (string message) : base(message) {}
	}

	public class Product {
		public string ProductId;
	}

	public class AppStoreInfo {
		public string LocalPriceWithCurrency;
	}

	public class ProductPackage {
		public string PackageId, Price;
		public AppStoreInfo AppStoreInfo;
	}

	public class ProductPackageBundle {
		public Product Product;
		public int? Quantity;
	}

	public class ProductMessage {
		public List<ProductPackageBundle> ProductPackageBundles;
		public string GetText (string defaultText) { return defaultText; }
	}

	public interface IPurchaseStatusCallback : IMunerisCallback {
		void OnProductPackagePurchase (ProductPackage productPackage, VirtualStoreException exception);
	}

	public interface IProductMessageCallback : IMunerisCallback {
		void OnProductMessageReceive (ProductMessage productMessage);
	}

	public static class VirtualStore {
		static readonly string[] ids = { "1", "2", "3", "6", "11", "13", "16", "17" };
		static readonly string[] products = { "coins", "coins", "coins", "wallx1", "sparex5", "wallx5", "jellyx5", "wallx25" };
		static readonly string[] prices = { "0.99", "2.99", "6.99", "0.99", "1.99", "3.99", "1.99", "14.99" };
		static readonly int[] counts = { 210, 770, 2100, 1, 5, 5, 5, 25 };

		public static void QueryProductPackages () {
			List<ProductPackage> list = new List<ProductPackage>();
			for (int i = 0; i < ids.Length; i++) list.Add(new ProductPackage { PackageId = ids[i], Price = prices[i] });
			Muneris.Each<IVirtualStoreCallback>(c => c.OnProductPackagesQuery(list, null));
		}

		public static void Purchase (string packageId) {
			int i = Array.IndexOf(ids, packageId);
			ProductPackage p = new ProductPackage { PackageId = packageId, Price = i < 0 ? null : prices[i] };
			VirtualStoreException e = StandIn.paid ? null : new VirtualStoreException("Purchase of package " + packageId + " not paid");
			Muneris.Each<IPurchaseStatusCallback>(c => c.OnProductPackagePurchase(p, e));
			if (e != null || i < 0) return;
			ProductMessage m = new ProductMessage { ProductPackageBundles = new List<ProductPackageBundle> {
				new ProductPackageBundle { Product = new Product { ProductId = products[i] }, Quantity = counts[i] } } };
			Muneris.Each<IProductMessageCallback>(c => c.OnProductMessageReceive(m));
		}
	}
}

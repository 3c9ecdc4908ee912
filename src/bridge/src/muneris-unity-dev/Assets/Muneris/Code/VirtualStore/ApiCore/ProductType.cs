/*
 * Three kinds of product: consumable, non-consumable and subscription.
 */
namespace Muneris.VirtualStore
{
	public enum ProductType
	{
 		Consumable,
		NonConsumable,
		Subscription
	}
}

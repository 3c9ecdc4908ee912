/*
 * Empty class that declares no members or interfaces.
 */
using Muneris;
using Muneris.VirtualStore;

class MunerisPurchaseDelegate {
}

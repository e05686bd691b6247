/*
 * The seven menu items, with implicit values 0 to 6 in order.
 */
namespace ObraLix.Models.Enums
{
    public enum MenuItemType
    {
        Home,
        Profile,
        Monitors,
        Events,
        Transactions,
        Settings,
        Merchant
    }
}

/*
 * Label keys for the My Account module, each with a Description equal to its name. The upper-case
 * names are aliases, so ORDERS equals MyOrdersLabel, 1.
 */
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Enums
{
    public enum LabelsInMyAccountModuleEnum
    {
        [Description("ManageMyAccountLabel")]
        ManageMyAccountLabel = 0,
        [Description("MyOrdersLabel")]
        MyOrdersLabel,
        [Description("ContentLabel")]
        ContentLabel,
        [Description("PayMyBills")]
        PayMyBills,
        MANAGE_ACCOUNT = ManageMyAccountLabel,
        ORDERS = MyOrdersLabel,
        TIPS_CONTENT = ContentLabel,
        PAY_BILLS = PayMyBills
    }
}

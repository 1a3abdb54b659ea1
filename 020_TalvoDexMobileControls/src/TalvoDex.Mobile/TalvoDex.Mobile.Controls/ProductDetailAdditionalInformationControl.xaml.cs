using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Resources;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class ProductDetailAdditionalInformationControl
{
    public ProductDetailAdditionalInformationControl()
    {
        this.InitializeComponent();
#if IOS
            AdditionalInformationItems.Spacing = 5;
#endif
    }
}

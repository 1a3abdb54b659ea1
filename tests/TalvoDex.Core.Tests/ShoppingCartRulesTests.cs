/*
 * Tests three cart and masking helpers. MergeShoppingCartItems copies server-calculated values
 * back onto matching cart items, markings and kit components. MapToStoreCart builds the outgoing
 * store-cart request, and its content depends on the mode. MaskHelper hides part of an email user
 * or a mobile number. NewCart gives each test a fresh cart. The static Guids tie its item, marking
 * and component to the calculated entries that are built later.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Helpers;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Core.Shared.Helpers;
using Xunit;

namespace TalvoDex.Core.Tests;

public class ShoppingCartRulesTests
{
    /// <summary>
    /// Shared ids let the calculated DTOs refer to the cart's own item, marking and kit component
    /// by InternalId.
    /// </summary>
    private static readonly Guid ProductId = Guid.NewGuid();
    private static readonly Guid ItemId = Guid.NewGuid();
    private static readonly Guid MarkingId = Guid.NewGuid();
    private static readonly Guid ComponentId = Guid.NewGuid();

    private static ShoppingCart NewCart()
    {
        var cart = new ShoppingCart { PaymentMethodCode = "CARD", CreditCardToken = "tok_1", OperatingSystem = "Android" };
        cart.Items.Add(new ShoppingCartItem
        {
            InternalId = ItemId,
            Quantity = 1,
            Product = new ProductDTO { Id = ProductId, Price = 10m },
            KitProduct = new KitProduct
            {
                KitComponentItems = new List<KitComponentItem>
                {
                    new() { Quantity = 1, DynamicKitComponent = new StoreCartDynamicKitComponentDTO { InternalId = ComponentId, Price = 1m } }
                }
            }
        });
        // The marking's ProductBranchOfficeId is the product's Id. Its Message and base64 image
        // are the content that only the AddToCart mapping keeps.
        cart.MarkingPurchaseCollection.Add(new MarkingPurchaseDTO { Id = MarkingId, ProductBranchOfficeId = ProductId, Quantity = 1, Message = "Feliz día", ImageContentBase64 = "aW1n" });
        return cart;
    }

    [Fact]
    public void Merge_TakesTheServerPricesQuantitiesMarkingsAndKitComponents_ForTheSameItem()
    {
        var cart = NewCart();
        var calculated = new StoreItemCartCalculatedDTO
        {
            InternalId = ItemId, Quantity = 3, Price = 12m, NewPrice = 9m, PriceFormatted = "$12", TotalItemFormatted = "$27",
            MarkingsInformation = { new StoreCartMarkingCalculatedDTO { InternalId = MarkingId, Quantity = 3, Price = 2m, SubTotal = 6m } },
            Components = { new StoreItemCartCalculatedBaseDTO { InternalId = ComponentId, Quantity = 2, Price = 4m } }
        };
        // No cart item has this InternalId. The single-item assertion below shows that merging
        // leaves it out and adds no item.
        var unknown = new StoreItemCartCalculatedDTO { InternalId = Guid.NewGuid(), Quantity = 9 };

        ShoppingCartHelper.MergeShoppingCartItems(cart, new List<StoreItemCartCalculatedDTO> { calculated, unknown });

        var item = Assert.Single(cart.Items);
        Assert.Equal(3, item.Quantity);
        Assert.Equal(12m, item.Product.Price);
        Assert.Equal(9m, item.Product.NewPrice);
        // "$27" is copied as given, which fits 3 units at the new price of 9.
        Assert.Equal("$27", item.TotalItemFormatted);
        var marking = Assert.Single(cart.MarkingPurchaseCollection);
        // The marking takes the calculated Quantity, its Price as MarkingUnitValue and its
        // SubTotal as MarkingCost (3 × 2 = 6).
        Assert.Equal((3, 2m, 6m), (marking.Quantity, marking.MarkingUnitValue, marking.MarkingCost));
        var component = Assert.Single(item.KitProduct.KitComponentItems);
        Assert.Equal((2, 4m), (component.Quantity, component.DynamicKitComponent.Price));
    }

    [Fact]
    public void MapToStoreCart_SendsMarkingContentAndPaymentOnlyWhenAddingToCart()
    {
        var adding = NewCart().MapToStoreCart(MapToStoreCartEnum.AddToCart);
        var recalculating = NewCart().MapToStoreCart(MapToStoreCartEnum.RecalculateStoreCart);

        var sent = Assert.Single(Assert.Single(adding.ItemCollection).Markings);
        Assert.Equal(("Feliz día", "aW1n", true), (sent.Message, sent.ImageContentBase64, sent.IsText));
        Assert.Equal("tok_1", adding.PaymentInformation.CreditCardToken);
        Assert.Equal("Android", adding.AuditInformation.OperatingSystem);

        var stripped = Assert.Single(Assert.Single(recalculating.ItemCollection).Markings);
        // When recalculating, the marking keeps IsText true, but its message and image go out as
        // empty strings rather than null.
        Assert.Equal((string.Empty, string.Empty, true), (stripped.Message, stripped.ImageContentBase64, stripped.IsText));
        Assert.Null(recalculating.PaymentInformation.CreditCardToken);
        // The null-conditional accepts either no audit block at all or one without an operating
        // system.
        Assert.Null(recalculating.AuditInformation?.OperatingSystem);
        // The payment method code is sent in both modes; only the card token is dropped.
        Assert.Equal("CARD", recalculating.PaymentInformation.PaymentMethodCode);
    }

    [Fact]
    public void Mask_HidesTheEndOfTheEmailUserAndMobile_AndLeavesInvalidValues()
    {
        // The user part keeps its start and the rest becomes lowercase x of the same length:
        // "carolina.r" keeps 5 of 10 characters, "ana" keeps 2 of 3. Text without an @ comes back
        // unchanged.
        Assert.Equal("carolxxxxx@talvodex.co", MaskHelper.Email("carolina.r@talvodex.co"));
        Assert.Equal("anx@talvodex.co", MaskHelper.Email("ana@talvodex.co"));
        Assert.Equal("no-es-correo", MaskHelper.Email("no-es-correo"));
        // Spaces are removed and the last three of the ten digits become uppercase X.
        Assert.Equal("3001234XXX", MaskHelper.Mobile("300 123 4567"));
    }
}

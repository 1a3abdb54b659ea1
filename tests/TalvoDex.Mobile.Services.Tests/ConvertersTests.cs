/*
 * Checks the app's XAML value converters. Each one is called through the Convert helper, using
 * invariant culture, with the expected value or image asserted. The date converter reads the
 * shared culture setting that CultureConfigurationHelper holds. The static constructor first runs
 * MobileServicesRulesTests' static constructor so the dependency container is ready.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using TalvoDex.Mobile.Converters;
using Xunit;

namespace TalvoDex.Mobile.Services.Tests;

public class ConvertersTests
{
    // CultureConfigurationHelper needs the container that MobileServicesRulesTests sets up.
    static ConvertersTests() => RuntimeHelpers.RunClassConstructor(typeof(MobileServicesRulesTests).TypeHandle);

    /// <summary>
    /// Every converter here is given the invariant culture and an object target type. Only the
    /// value and the optional parameter change.
    /// </summary>
    private static object? Convert(IValueConverter converter, object? value, object? parameter = null)
        => converter.Convert(value, typeof(object), parameter, CultureInfo.InvariantCulture);

    [Fact]
    public void HexColors_AreParsed_AndBadTextGivesNoColor()
    {
        var hex = new HexToColorConverter();
        // The leading # is optional. Bad hex digits, a five-digit string and null all give null
        // rather than a default color.
        Assert.Equal(Color.FromRgb(0x67, 0xAD, 0x2B), Convert(hex, "#67AD2B"));
        Assert.Equal(Color.FromRgb(255, 0, 0), Convert(hex, "FF0000"));
        Assert.Null(Convert(hex, "#GG0000"));
        Assert.Null(Convert(hex, "#12345"));
        Assert.Null(Convert(hex, null));
    }

    [Fact]
    public void RegularPrice_IsStruckThrough_OnlyWhenThereIsANewPrice()
    {
        var decoration = new ProductPriceTextDecorationConverter();
        // The value is the new price: any nonzero amount strikes the regular price through, and
        // zero leaves it plain.
        Assert.Equal(TextDecorations.Strikethrough, Convert(decoration, 9500m));
        Assert.Equal(TextDecorations.None, Convert(decoration, 0m));

        var style = new ProductPriceStyleConverter();
        // The parameter names the label's role. With no new price, NotVisibleLabel hides the
        // label; with a new price, that role gets a style with no setters.
        var hiddenNewPrice = Assert.IsType<Style>(Convert(style, 0m, "NotVisibleLabel"));
        Assert.Contains(hiddenNewPrice.Setters, s => s.Property == VisualElement.IsVisibleProperty && Equals(s.Value, false));
        var oldPrice = Assert.IsType<Style>(Convert(style, 9500m, "OldPriceLabel"));
        Assert.Contains(oldPrice.Setters, s => s.Property == Label.TextDecorationsProperty);
        Assert.Empty(Assert.IsType<Style>(Convert(style, 9500m, "NotVisibleLabel")).Setters);
    }

    [Fact]
    public void Dates_UseTheAppCultureFormat()
    {
        // The culture that the settings service holds once it has synced with the server.
        var setting = TalvoDex.Mobile.Services.Helpers.CultureConfigurationHelper.CultureSetting;
        setting.Name = "es-CO";
        setting.DateFormat = "dd/MM/yyyy";
        var date = new DateCultureConverter();
        // The time of day is dropped; only the configured date pattern is used.
        Assert.Equal("05/03/2024", Convert(date, new DateTime(2024, 3, 5, 14, 30, 0)));
        Assert.Equal("05/03/2024", Convert(date, (DateTime?)new DateTime(2024, 3, 5)));
        // Null becomes an empty string, not null.
        Assert.Equal(string.Empty, Convert(date, null));
        setting.DateFormat = "yyyy-MM-dd";
        Assert.Equal("2024-03-05", Convert(date, new DateTime(2024, 3, 5)));
        // The shared setting is put back so other tests see the usual pattern.
        setting.DateFormat = "dd/MM/yyyy";
    }

    [Fact]
    public void CardNumbers_AndBrandNames_GiveTheBrandImage()
    {
        var card = new CardNumberToImageConverter();
        string? File(object? value) => Assert.IsType<FileImageSource>(Convert(card, value)).File;
        // Spaces are accepted, and a short prefix such as 542418 or 378282 is enough to pick the
        // brand. The brand name "MasterCard" works too.
        Assert.Equal("visa.png", File("4111 1111 1111 1111"));
        Assert.Equal("mastercard.png", File("542418"));
        Assert.Equal("mastercard.png", File("2221000000000009"));
        Assert.Equal("amex.png", File("378282"));
        Assert.Equal("diners.png", File("30569309025904"));
        Assert.Equal("mastercard.png", File("MasterCard"));
        // An unknown prefix and null both give the generic card image.
        Assert.Equal("creditcard.png", File("9999"));
        Assert.Equal("creditcard.png", File(null));
    }

    [Fact]
    public void EmptyCollections_AndCounts_AreEmpty_AndNegateTurnsIt()
    {
        var empty = new EmptyCollectionConverter();
        // Counts and collections are both accepted; zero and an empty list are empty.
        Assert.Equal(true, Convert(empty, 0));
        Assert.Equal(true, Convert(empty, new List<string>()));
        Assert.Equal(false, Convert(empty, new[] { "log" }));
        // "negate" flips the result: 3 is not empty, so it gives true. Null counts as empty, so
        // negated it gives false.
        Assert.Equal(true, Convert(empty, 3, "negate"));
        Assert.Equal(false, Convert(empty, null, "negate"));
        // ProvideValue returns the converter itself, so XAML can use it directly as a markup
        // extension.
        Assert.Same(empty, ((IMarkupExtension)empty).ProvideValue(null!));
    }
}

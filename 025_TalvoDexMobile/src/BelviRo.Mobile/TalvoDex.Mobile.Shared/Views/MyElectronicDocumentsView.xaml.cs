/*
 * Builds the view's controls, then gives the document list an item template built by a loader
 * method.
 */
using System.Diagnostics.CodeAnalysis;
using Evmeria.Mobile.Core;

namespace TalvoDex.Mobile.Shared.Views;

public partial class MyElectronicDocumentsView 
{
    public MyElectronicDocumentsView()
    {
        InitializeComponent();
        // This must follow InitializeComponent, which creates the list control assigned here.
        uxMyElectronicDocumentsElectronicDocumentsList.ItemTemplate = new DataTemplate(LoadElectronicDocumentTemplate);
    }
}

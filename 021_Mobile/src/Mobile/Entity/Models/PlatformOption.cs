/*
 * A selectable store or platform entry with a display name, an image, branding colours and a
 * nested collection of child options. The loading and error image paths are fixed at construction,
 * while the main image path can be set. The New factories build entries with empty placeholder
 * paths. The StoreModule overload copies the module's name into both SourceType and SourceBase.
 * PlatformOptionCollection is the observable list used for Items.
 */
using Evmeria.Core.Mvvm;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using System;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class PlatformOption : BindableBase, IImagePaths
    {
        private bool _isSelected;
        private readonly string _defaultLoadingImageurl;
        private readonly string _defaultErrorImageUrl;
        /// <summary>
        /// Starts with an empty child collection, so Items is not null unless a caller replaces it.
        /// </summary>
        public PlatformOption(string defaultLoadingImageurl, string defaultErrorImageUrl)
        {
            _defaultLoadingImageurl = defaultLoadingImageurl;
            _defaultErrorImageUrl = defaultErrorImageUrl;
            Items = new PlatformOptionCollection();
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Goes through SetProperty so that bindings see selection changes.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetProperty(ref _isSelected, value);
            }
        }

        public string ImageFullPath { get; set; }
        /// <summary>
        /// Read-only; fixed by the constructor, and empty for entries made by New.
        /// </summary>
        public string LoadingImagePath => _defaultLoadingImageurl;
        public string ErrorImagePath => _defaultErrorImageUrl;
        public PlatformOptionCollection Items { get; set; }
        public string NameToDisplay { get; set; }
        public bool ExpandImage { get; set; }
        public string SearchPlaceholderText { get; set; }

        public string AllianceImage { get; set; }
        public string AllianceText { get; set; }
        public string DistributorReferenceCode { get; set; }
        public Color? AllianceColor { get; set; }
        public Color? PrimaryBackgroundColor { get; set; }
        public Color? PrimaryButtonColor { get; set; }
        public Color? PrimaryButtonTextColor { get; set; }
        public Color? DistributorColor { get; set; }

        public string SourceType { get; set; }

        public string Behaviour { get; set; }

        public string SourceBase { get; set; }
        public Guid SourceId { get; set; }
        public bool DisplayBanner { get; set; }

        /// <summary>
        /// Supplies empty strings for both placeholder paths.
        /// </summary>
        public static PlatformOption New()
        {
            return new PlatformOption(string.Empty, string.Empty);
        }

        /// <summary>
        /// SourceType and SourceBase both take the module name; every other field keeps its
        /// default.
        /// </summary>
        public static PlatformOption New(StoreModule storeModule)
        {
            var result = New();
            result.SourceType = storeModule.Name;
            result.SourceBase = storeModule.Name;

            return result;
        }
    }

    public class PlatformOptionCollection : ObservableList<PlatformOption>
    {
        public PlatformOptionCollection() { }

        public PlatformOptionCollection(IEnumerable<PlatformOption> collection)
            : base(collection) { }
    }
}

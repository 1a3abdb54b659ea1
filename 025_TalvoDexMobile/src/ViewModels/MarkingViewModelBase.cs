/*
 * Loads marking data for screens built on this base each time the view appears. It first loads the
 * non-deleted marking spec types and specs and groups them into MarkingSpecsTypes. It then reads
 * the message length limit and image size from the remote settings cache. Both loads run in
 * sequence through ExcecuteFuncAsync, and each passes callbacks that write and read the shared
 * IsProcessing flag. HasMarkingSpecs tells bound views whether at least one group with specs was
 * built.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Models;
using System.Linq.Expressions;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public abstract class MarkingViewModelBase : PlatformViewModelBase
    {
        #region Properties

        private readonly IMarkingSpecsService _markingSpecsService;
        private readonly IMarkingSpecsTypeService _markingSpecsTypeService;
        private readonly IRemoteSettingsCacheService _settingsCacheService;

        /// <summary>
        /// Starts false and becomes true only at the end of a load that built at least one group.
        /// </summary>
        private bool _hasMarkingSpecs;

        public ObservableList<MarkingSpecsType> MarkingSpecsTypes { get; set; } = [];

        public bool HasMarkingSpecs
        {
            get => _hasMarkingSpecs;
            set => SetProperty(ref _hasMarkingSpecs, value);
        }

        private int _markingMessageMaxLength;
        public int MarkingMessageMaxLength
        {
            get => _markingMessageMaxLength;
            set => SetProperty(ref _markingMessageMaxLength, value);
        }

        private long _markingImageSize;
        public long MarkingImageSize
        {
            get => _markingImageSize;
            set => SetProperty(ref _markingImageSize, value);
        }

        #endregion

        #region Constructor

        public MarkingViewModelBase(IMarkingSpecsService markingSpecsService,
                                    IMarkingSpecsTypeService markingSpecsTypeService,
                                    IRemoteSettingsCacheService settingsCacheService)
        {
            _markingSpecsService = markingSpecsService;
            _markingSpecsTypeService = markingSpecsTypeService;
            _settingsCacheService = settingsCacheService;
        }

        #endregion

        #region Events

        /// <summary>
        /// The base appearing logic runs first, then specs are loaded, and settings are loaded only
        /// after the specs load has finished.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();

            await LoadMarkingSpecs();
            await LoadMarkingSettings();
        }

        #endregion

        #region Methods

        private async Task LoadMarkingSpecs()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // Reset before the requests so that a failed or empty response leaves it false.
                // MarkingSpecsTypes is rewritten only on the full success path, so after a failure
                // it keeps whatever it held before.
                HasMarkingSpecs = false;

                // Load Marking Specs Types.
                Expression<Func<MarkingSpecsTypeDTO, bool>> specsTpyeExpression = x => x.IsDeleted.Equals(false);
                // The filter expression is serialized to JSON and sent in the request, so only
                // types whose IsDeleted is false are asked for; the specs request below uses the
                // same filter.
                var specsTypeResponse = await _markingSpecsTypeService.GetAllAsync(new MarkingSpecsTypeRequestDTO()
                {
                    SerializedExpression = specsTpyeExpression.ToJSON()
                });

                // Specs are requested only when the types call reported no errors, succeeded and
                // returned at least one type.
                if (!specsTypeResponse.Data.HasErrors && specsTypeResponse.Data.Payload.Successful && specsTypeResponse.Data.Payload.EntityCollection.Count > 0)
                {
                    var markingSpecsTypes = specsTypeResponse.Data.Payload.EntityCollection;

                    // Load Marking Specs.
                    Expression<Func<MarkingSpecsDTO, bool>> specsExpression = x => x.IsDeleted.Equals(false);
                    var specsResponse = await _markingSpecsService.GetAllAsync(new MarkingSpecsRequestDTO()
                    {
                        SerializedExpression = specsExpression.ToJSON()
                    });

                    if (!specsResponse.Data.HasErrors && specsResponse.Data.Payload.Successful && specsResponse.Data.Payload.EntityCollection.Count > 0)
                    {
                        var markingSpecs = specsResponse.Data.Payload.EntityCollection;

                        // Create Marking Specs Type.
                        List<MarkingSpecsType> markingSpecsTypeList = [];
                        foreach (var markingSpecsType in markingSpecsTypes)
                        {
                            // Groups specs by type. With types 1 and 2 and specs whose SpecsTypeId
                            // values are 1, 1 and 3, type 1 gets two specs, type 2 gets none and
                            // is skipped, and the spec with type 3 appears nowhere.
                            var specs = markingSpecs.Where(m => m.SpecsTypeId.Equals(markingSpecsType.Id)).ToList();
                            if (specs.Count > 0)
                            {
                                var markingSpecsTypeModel = new MarkingSpecsType()
                                {
                                    Title = markingSpecsType.Title,
                                    MarkingSpecs = specs,
                                };
                                markingSpecsTypeList.Add(markingSpecsTypeModel);
                            }
                        }

                        // The old contents are cleared and the new groups are added in one range,
                        // in the order the types were returned.
                        MarkingSpecsTypes.Clear();
                        MarkingSpecsTypes.AddRange(markingSpecsTypeList);
                        if (MarkingSpecsTypes.Count > 0)
                        {
                            HasMarkingSpecs = true;
                        }
                    }
                }
            }, isProcessing =>
            {
                IsProcessing = isProcessing;
            }, () => IsProcessing);
        }

        private async Task LoadMarkingSettings()
        {
            await ExcecuteFuncAsync(async () =>
            {
                await Task.Delay(200);

                string markingMessageLength = _settingsCacheService.GetMarkingMessageLength();
                // An empty or non-numeric value leaves MarkingMessageMaxLength unchanged, so it
                // stays 0 until a valid setting is read. For example, "150" sets it to 150, while
                // "15a" changes nothing.
                if (!markingMessageLength.IsNullOrEmpty() && int.TryParse(markingMessageLength, out int markingMessageLengthValue))
                {
                    MarkingMessageMaxLength = markingMessageLengthValue;
                }

                string markingImageSize = _settingsCacheService.GetMarkingImageSize();
                // Parsed as a long under the same rule, so a missing or unparsable value keeps the
                // previous MarkingImageSize.
                if (!markingImageSize.IsNullOrEmpty() && long.TryParse(markingImageSize, out long markingImageSizeValue))
                {
                    MarkingImageSize = markingImageSizeValue;
                }
            }, isProcessing =>
            {
                IsProcessing = isProcessing;
            }, () => IsProcessing);
        }

        #endregion
    }
}

/*
 * Toggles whether an Entry masks its text and mirrors the new state into a boolean view-model
 * property selected by a lambda. A masked entry becomes unmasked and the property is set to true;
 * otherwise the entry is masked and the property is set to false. Any exception is reported to App
 * Center Crashes and not rethrown.
 */
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Resources.Helpers;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Helpers
{
    public static class PasswordHelper
    {
        public static void ShowPasswordRadEntry<T>(T viewModel, Entry radEntry, Expression<Func<T, object>> selectProperty) where T : MobileViewModelBase
        {
            try
            {
                // The member named in the lambda body, e.g. vm => vm.Flag gives Flag, is the
                // property that SetPropertyValue then writes by name.
                string placeholder = ExpressionHelper.GetMemberNameFromExpression(selectProperty.Body);

                if (radEntry.IsPassword)
                {
                    // The entry is changed before the property is written, so an exception from
                    // SetPropertyValue leaves the entry already toggled.
                    radEntry.IsPassword = false;
                    ExpressionHelper.SetPropertyValue(viewModel, placeholder, true);
                }
                else
                {
                    radEntry.IsPassword = true;
                    ExpressionHelper.SetPropertyValue(viewModel, placeholder, false);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, properties: new Dictionary<string, string>() { { "PasswordHelper", "ShowPasswordRadEntry" } });
            }
        }
    }
}

/*
 * Picks one MAUI Page from a given list of pages as the initial page.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Services.Strategies
{
    public interface IMainPageStrategy
    {
        Page GetInitialPage(List<Page> pages);
    }
}

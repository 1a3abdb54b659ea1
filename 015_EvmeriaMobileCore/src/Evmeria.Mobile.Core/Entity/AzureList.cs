using Evmeria.Core.Extensions;
using System.Collections.Generic;

namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// Azure <see cref="List{T}"/> class
/// </summary>
public class AzureTagList : List<string>
{
    /// <summary>
    /// Adds a new tag
    /// </summary>
    /// <param name="tag">Tag to be added</param>
    public void AddTag(string tag)
    {
        if (!tag.IsNullOrEmpty())
            Add(tag);
    }
}

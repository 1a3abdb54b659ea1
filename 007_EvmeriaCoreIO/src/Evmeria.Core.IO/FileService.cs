/*
 * Copies a directory tree depth-first, letting an optional validator skip entries by full path and
 * an optional resolver rename them; a skipped directory is never descended into.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Evmeria.Core.IO;

public abstract class TargetNameResolver
{
    public abstract string Resolve(string fileName);
}

public static class FileService
{
    public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target, SourceValidation? sourceValidation = null, TargetNameResolver? targetNameResolver = null)
    {
        foreach (var dir in source.GetDirectories())
        {
            var mayCopy = sourceValidation?.AllowCopy(dir.FullName);
            // Only an explicit false skips; with no validator the result is null and copying
            // proceeds.
            if (mayCopy == false) continue;

            // A null resolver or null result keeps the original name.
            var dirRes = targetNameResolver?.Resolve(dir.Name);
            
            CopyFilesRecursively(dir, target.CreateSubdirectory(dirRes ?? dir.Name), sourceValidation, targetNameResolver);
        }

        foreach (var file in source.GetFiles())
        {
            var mayCopy = sourceValidation?.AllowCopy(file.FullName);
            if (mayCopy == false) continue;

            var fileRes = targetNameResolver?.Resolve(file.Name);
            // This CopyTo overload throws if the target file already exists.
            file.CopyTo(Path.Combine(target.FullName, fileRes ?? file.Name));
        }
    }

    /// <summary>
    /// Each access builds a new options instance.
    /// </summary>
    public static EnumerationOptions SearchCaseInsensitive =>
        new() { MatchCasing = MatchCasing.CaseInsensitive };
}

public abstract class SourceValidation
{
    public abstract bool AllowCopy(string folderPath);
}

/*
 * Holds TableName entries as a plain list, created empty or filled from an existing collection.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings;

/// <summary>
/// TableName Collection.
/// </summary>
public class TableNameCollection : List<TableName>
{
    public TableNameCollection() {}

    public TableNameCollection(ICollection<TableName> collection) : base(collection) {}
}

// Stand-in of EPPlus's OfficeOpenXml.Attributes (EPPlus 5 and newer, which this project can't use: non-commercial
// licence): the markers an entity carries for an Excel export, with the members the entities set.
using System;

namespace OfficeOpenXml.Attributes
{
    /// <summary>
    /// Leaves a property out of an Excel export.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class EpplusIgnore : Attribute
    {
    }

    /// <summary>
    /// A property's column in an Excel export: its position, header and number format.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class EpplusTableColumnAttribute : Attribute
    {
        public int Order { get; set; }

        public string Header { get; set; }

        public string NumberFormat { get; set; }
    }
}

/*
 * Declares the contracts for parse-tree nodes and the enum of SQL column types. Each INode
 * consumes its tokens from the shared context in Parse. Data-type nodes add GetDataType, which
 * reports the parsed type once Parse has run.
 */
using System;

namespace Generator
{
    interface IDataTypeNode : INode
    {
        SqlDataType GetDataType();
    }

    interface INode
    {
        void Parse(SqlParseContext context);
    }

    public enum SqlDataTypes
    {
        Char = 0,
        Varchar = 1,
        NChar = 2,
        NVarchar = 3,

        Int = 4,
        SmallInt = 5,
        Decimal = 6,

        Real = 7,
        Double = 8,

        Date = 9,
        Time = 10,
        TimeStamp = 11,

        Boolean = 12,
    }
}

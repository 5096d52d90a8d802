/*
 * Turns one parsed CREATE TABLE statement into a CodeDOM class declaration that has one backing
 * field and one public read/write property per column. The public Build walks down the tree:
 * statement, statement part, create statement, table definition, then element list, with each
 * private overload forwarding to the next. Table constraints are visited before columns, so
 * primary-key names are already in tableDefinitionPrimaryKey when each column picks a nullable or
 * plain type. The declaration is kept in a field and read with GetResult after Build returns.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Threading;

namespace Generator
{
    class EntityBuilder
    {
        private CodeTypeDeclaration type;

        /// <summary>
        /// Maps a parsed SQL type to the CLR type of the field and property. Value types come back
        /// wrapped in Nullable, and the column Build strips the wrapper when the column must hold a
        /// value. Any SqlDataTypes member without a case here throws ArgumentException.
        /// </summary>
        private static Type GetType(SqlDataType type)
        {
            switch (type.Type)
            {
                case SqlDataTypes.Char:
                    // For character types Precision holds the declared length, so CHAR(10) gives
                    // string, while CHAR(1) or CHAR with no length gives char?.
                    if (type.Precision != null && type.Precision.Value > 1)
                    {
                        return typeof(string);
                    }
                    return typeof(char?);
                case SqlDataTypes.Varchar:
                    return typeof(string);
                case SqlDataTypes.NChar:
                    if (type.Precision != null && type.Precision.Value > 1)
                    {
                        return typeof(string);
                    }
                    return typeof(char?);
                case SqlDataTypes.NVarchar:
                    return typeof(string);

                case SqlDataTypes.Int:
                    return typeof(int?);
                case SqlDataTypes.SmallInt:
                    return typeof(short?);
                // Declared precision and scale are not looked at, so DECIMAL(10,2) and plain
                // DECIMAL both become decimal?.
                case SqlDataTypes.Decimal:
                    return typeof(decimal?);
                case SqlDataTypes.Real:
                    return typeof(float?);
                case SqlDataTypes.Double:
                    return typeof(double?);

                case SqlDataTypes.Boolean:
                    return typeof(bool?);

                // DATE, TIME and TIMESTAMP all become DateTime?, so a TIME column's property also
                // carries a date part.
                case SqlDataTypes.Date:
                    return typeof(DateTime?);
                case SqlDataTypes.Time:
                    return typeof(DateTime?);
                case SqlDataTypes.TimeStamp:
                    return typeof(DateTime?);

                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Starts a fresh type declaration and primary-key list on every call.
        /// </summary>
        public void Build(StatementNode root)
        {
            this.type = new CodeTypeDeclaration();
            this.tableDefinitionPrimaryKey.Clear();
            this.Build(root.GetStatementPart());
        }

        /// <summary>
        /// Returns the declaration from the latest Build call, or null if Build has not run yet.
        /// </summary>
        public CodeTypeDeclaration GetResult()
        {
            return this.type;
        }

        /// <summary>
        /// Column names from PRIMARY KEY table constraints. The list is filled while constraints
        /// are visited and read while columns are visited, so it has to start empty for each table.
        /// </summary>
        private List<string> tableDefinitionPrimaryKey = new List<string>();

        private void Build(StatementPartNode part)
        {
            this.Build(part.GetCreateStatement());
        }

        private void Build(CreateStatementListNode create)
        {
            this.Build(create.GetTableDefinition());
        }

        private void Build(TableDefinitionNode table)
        {
            // The class name is the last part of the qualified table name, title-cased under the
            // current thread culture. For example, customer becomes Customer, while ToTitleCase
            // leaves an all-uppercase name such as CUSTOMER unchanged.
            this.type.Name = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(table.QualifiedName.Name);
            this.Build(table.GetTableElementList());
        }

        private void Build(TableElementListNode elementList)
        {
            // Constraints go first because a PRIMARY KEY clause written after its columns must
            // still make those columns non-nullable.
            foreach (TableConstraintDefinitionNode node in elementList.GetTableConstraintDefinitions())
            {
                this.Build(node);
            }

            foreach (ColumnDefinitionNode node in elementList.GetColumnDefinitions())
            {
                this.Build(node);
            }
        }

        private void Build(ColumnDefinitionNode column)
        {
            Type type = GetType(column.GetDataType());

            // Columns that are NOT NULL or named in a table-level primary key lose the Nullable
            // wrapper. For example, int? becomes int, and string stays string.
            if (column.NotNull || tableDefinitionPrimaryKey.Contains(column.Name))
            {
                type = Nullable.GetUnderlyingType(type) ?? type;
            }

            string columnName = column.Name;

            // The backing field is the lowercased column name with an underscore in front, so
            // OrderId gives _orderid. Columns whose names differ only in case map to the same
            // field name.
            CodeMemberField field = new CodeMemberField(
                type,
                "_" + columnName.ToLower());
            this.type.Members.Add(field);

            CodeMemberProperty property = new CodeMemberProperty();
            property.HasGet = true;
            property.HasSet = true;
            property.Attributes = MemberAttributes.Final | MemberAttributes.Public;
            // The property name uses the same culture-dependent title casing as the class name.
            // For example, orderId gives Orderid.
            property.Name = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(columnName);
            property.Type = new CodeTypeReference(type);
            // set
            CodeAssignStatement assign = new CodeAssignStatement(
                new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(),
                    field.Name),
                    new CodePropertySetValueReferenceExpression());
            property.SetStatements.Add(assign);
            // get
            CodeMethodReturnStatement methodReturn = new CodeMethodReturnStatement(
                new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(),
                    field.Name));
            property.GetStatements.Add(methodReturn);

            this.type.Members.Add(property);
        }

        private void Build(TableConstraintDefinitionNode constraint)
        {
            if (constraint.IsPrimary)
            {
                // Columns of every PRIMARY KEY constraint are appended, duplicates included.
                // UNIQUE and FOREIGN KEY constraints have no effect on the generated class.
                this.tableDefinitionPrimaryKey.AddRange(constraint.Columns);
            }
        }
    }
}

/*
 * A recursive-descent parser that builds a node tree for CREATE TABLE statements from the tokens
 * in a shared SqlParseContext. Each node's Parse consumes its own tokens and creates child nodes
 * for nested grammar rules. The getters on each node are read afterwards by the entity builder.
 * Other statement kinds, CHECK constraints and unsupported types throw NotImplementedException.
 * Type nodes also implement GetDataType, which folds the parsed pieces into one SqlDataType.
 */
using System;
using System.Collections.Generic;

namespace Generator
{
    class SqlParser
    {
        /// <summary>
        /// Parses statements until EOF, and each one must end in a semicolon. Empty input, or input
        /// that holds only comments and line breaks, yields an empty list. Any parse error throws,
        /// and the statements already parsed are not returned.
        /// </summary>
        public IList<StatementNode> Parse(SqlParseContext context)
        {
            List<StatementNode> result = new List<StatementNode>();

            while (!context.Match("EOF"))
            {
                StatementNode statement = new StatementNode();
                statement.Parse(context);
                result.Add(statement);
            }

            return result;
        }
    }

    class StatementNode : INode
    {
        private StatementPartNode statementPartNode;

        public StatementPartNode GetStatementPart()
        {
            return this.statementPartNode;
        }

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            this.statementPartNode = new StatementPartNode();
            this.statementPartNode.Parse(context);

            // Every statement needs its semicolon, the last one included; without it the Expected
            // SEMICOLON. exception is thrown.
            context.SkipToken("SEMICOLON");
        }

        #endregion
    }

    class StatementPartNode : INode
    {
        private CreateStatementListNode createStatementListNode;

        public CreateStatementListNode GetCreateStatement()
        {
            return this.createStatementListNode;
        }

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // Only peeks at CREATE; the child node consumes it. Any other first token throws
            // NotImplementedException.
            if (context.Match("CREATE"))
            {
                this.createStatementListNode = new CreateStatementListNode();
                this.createStatementListNode.Parse(context);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }

    class CreateStatementListNode : INode
    {
        private TableDefinitionNode tableDefinitionNode;

        public TableDefinitionNode GetTableDefinition()
        {
            return this.tableDefinitionNode;
        }

        #region INode メンバ

        /// <summary>
        /// Consumes CREATE, then peeks at TABLE, which TableDefinitionNode consumes itself. Other
        /// CREATE forms throw NotImplementedException.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            context.SkipToken("CREATE");

            if (context.Match("TABLE"))
            {
                this.tableDefinitionNode = new TableDefinitionNode();
                this.tableDefinitionNode.Parse(context);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }

    class TableDefinitionNode : INode
    {
        private QualifiedNameNode qualifiedNameNode;

        public QualifiedNameNode QualifiedName
        {
            get { return this.qualifiedNameNode; }
        }

        private TableElementListNode tableElementListNode;

        public TableElementListNode GetTableElementList()
        {
            return this.tableElementListNode;
        }

        #region INode メンバ

        /// <summary>
        /// The grammar is TABLE, a name, then the parenthesised element list. Any token after the
        /// closing parenthesis other than a semicolon fails in StatementNode.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            context.SkipToken("TABLE");
            this.qualifiedNameNode = new QualifiedNameNode();
            this.qualifiedNameNode.Parse(context);
            this.tableElementListNode = new TableElementListNode();
            this.tableElementListNode.Parse(context);
        }

        #endregion
    }

    /// <summary>
    /// Reads a table name as one identifier or two joined by a period. For sales.orders, FullName
    /// is sales, orders and Name is orders. A name that the scanner treats as a keyword fails the
    /// IDENT skip.
    /// </summary>
    class QualifiedNameNode : INode
    {
        private List<string> identifiers;

        public IList<string> FullName
        {
            get { return this.identifiers; }
        }

        public string Name
        {
            get { return this.identifiers[this.identifiers.Count - 1]; }
        }

        public void Parse(SqlParseContext context)
        {
            this.identifiers = new List<string>();
            // The text is captured before SkipToken, because skipping replaces the current token.
            this.identifiers.Add(context.CurrentToken.Str);
            context.SkipToken("IDENT");

            if (context.Match("PERIOD"))
            {
                context.SkipToken("PERIOD");
                this.identifiers.Add(context.CurrentToken.Str);
                context.SkipToken("IDENT");
            }
        }
    }

    class TableElementListNode : INode
    {
        private List<TableElementNode> tableElements;

        /// <summary>
        /// Keeps declaration order and picks out the elements whose child TableElementNode.Parse
        /// made a column definition. GetTableConstraintDefinitions works the same way for
        /// constraints.
        /// </summary>
        public IList<ColumnDefinitionNode> GetColumnDefinitions()
        {
            List<ColumnDefinitionNode> result = new List<ColumnDefinitionNode>();
            ColumnDefinitionNode node;

            foreach (TableElementNode element in this.tableElements)
            {
                node = element.GetChild() as ColumnDefinitionNode;

                if (node != null)
                {
                    result.Add(node);
                }
            }

            return result;
        }

        public IList<TableConstraintDefinitionNode> GetTableConstraintDefinitions()
        {
            List<TableConstraintDefinitionNode> result = new List<TableConstraintDefinitionNode>();
            TableConstraintDefinitionNode node;

            foreach (TableElementNode element in this.tableElements)
            {
                node = element.GetChild() as TableConstraintDefinitionNode;

                if (node != null)
                {
                    result.Add(node);
                }
            }

            return result;
        }

        /// <summary>
        /// The grammar is OPEN element (COMMA element)* CLOSE, so at least one element is required.
        /// After a trailing comma the closing parenthesis is parsed as a constraint that matches no
        /// kind, consumes nothing and has no columns, and then CLOSE is skipped normally.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            context.SkipToken("OPEN");
            this.tableElements = new List<TableElementNode>();
            TableElementNode node = new TableElementNode();
            node.Parse(context);
            this.tableElements.Add(node);

            while (context.Match("COMMA"))
            {
                context.SkipToken("COMMA");
                node = new TableElementNode();
                node.Parse(context);
                this.tableElements.Add(node);
            }
            context.SkipToken("CLOSE");
        }
    }

    class TableElementNode : INode
    {
        private INode element;

        public INode GetChild()
        {
            return this.element;
        }

        /// <summary>
        /// An element that starts with an identifier is a column, and anything else is treated as a
        /// table constraint. A column whose name is a keyword is therefore parsed as a constraint.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            if (context.Match("IDENT"))
            {
                this.element = new ColumnDefinitionNode();
            }
            else
            {
                this.element = new TableConstraintDefinitionNode();
            }
            this.element.Parse(context);
        }
    }

    class ColumnDefinitionNode : INode
    {
        private string identifier;

        public string Name
        {
            get { return this.identifier; }
        }
        private DataTypeNode dataTypeNode;

        public SqlDataType GetDataType()
        {
            return this.dataTypeNode.GetDataType();
        }
        private DefaultAndConstraintListNode defaultAndConstraintListNode;

        public bool NotNull
        {
            get
            {
                // False when the column has no constraint clause at all.
                return this.defaultAndConstraintListNode != null &&
                    this.defaultAndConstraintListNode.NotNull;
            }
        }

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // The name is read before SkipToken advances past it.
            this.identifier = context.Value;
            context.SkipToken("IDENT");

            this.dataTypeNode = new DataTypeNode();
            this.dataTypeNode.Parse(context);

            // A constraint clause is parsed only when the next token can start one. A comma or
            // closing parenthesis leaves the list null, so NotNull reads false.
            switch (context.CurrentToken.Def)
            {
                // FIRST( <DefaultAndConstraint> )
                case "CONSTRAINT":
                case "NOT":
                case "NULL":
                case "UNIQUE":
                case "PRIMARY":
                case "REFERENCES":
                case "CHECK":
                case "DEFAULT":
                case "<DefaultAndConstraint>":
                    this.defaultAndConstraintListNode = new DefaultAndConstraintListNode();
                    this.defaultAndConstraintListNode.Parse(context);
                    break;
                default:
                    break;
            }
        }

        #endregion
    }

    class TableConstraintDefinitionNode : INode
    {
        private ConstraintNameDefinitionNode constraintNameDefinitionNode;
        private TableConstraintNode tableConstraintNode;

        public bool IsPrimary
        {
            // Parse always creates tableConstraintNode, so this is safe to read after parsing.
            get { return this.tableConstraintNode.IsPrimary; }
        }

        public IList<string> Columns
        {
            get { return this.tableConstraintNode.Columns; }
        }

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // The optional CONSTRAINT name comes first. It is parsed and stored, and no member
            // here reads it.
            if (context.Match("CONSTRAINT"))
            {
                this.constraintNameDefinitionNode = new ConstraintNameDefinitionNode();
                this.constraintNameDefinitionNode.Parse(context);
            }
            this.tableConstraintNode = new TableConstraintNode();
            this.tableConstraintNode.Parse(context);
        }

        #endregion
    }

    class TableConstraintNode : INode
    {
        private UniqueConstraintDefinitionNode primaryConstraintDefinitionNode;
        private UniqueConstraintDefinitionNode uniqueConstraintDefinitionNode;
        private ReferentialConstraintDefinitionNode referentialConstraintDefinition;
        private IList<string> columns;

        public bool IsPrimary
        {
            get { return this.primaryConstraintDefinitionNode != null; }
        }

        public IList<string> Columns
        {
            get { return this.columns; }
        }

        #region INode メンバ

        /// <summary>
        /// Columns is set only for PRIMARY KEY and UNIQUE. FOREIGN KEY leaves it null, as does a
        /// token that matches no branch, which is not consumed.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            if (context.Match("PRIMARY"))
            {
                // PRIMARY KEY is parsed by the same node class as UNIQUE. IsPrimary tells them
                // apart only by which field holds the node.
                this.primaryConstraintDefinitionNode = new UniqueConstraintDefinitionNode();
                this.primaryConstraintDefinitionNode.Parse(context);
                this.columns = this.primaryConstraintDefinitionNode.Columns;
            }
            else if (context.Match("UNIQUE"))
            {
                this.uniqueConstraintDefinitionNode = new UniqueConstraintDefinitionNode();
                this.uniqueConstraintDefinitionNode.Parse(context);
                this.columns = this.uniqueConstraintDefinitionNode.Columns;
            }
            else if (context.Match("FOREIGN"))
            {
                this.referentialConstraintDefinition = new ReferentialConstraintDefinitionNode();
                this.referentialConstraintDefinition.Parse(context);
            }
            else if (context.Match("CHECK"))
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }

    class UniqueConstraintDefinitionNode : INode
    {
        private UniqueSpecificationNode uniqueSpecificationNode;
        private UniqueColumnListNode uniqueColumnListNode;

        public IList<string> Columns
        {
            get { return this.uniqueColumnListNode.Columns; }
        }

        #region INode メンバ

        /// <summary>
        /// The keyword part comes first, then the parenthesised column list. Columns is read from
        /// that list, so reading it before Parse fails.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            this.uniqueSpecificationNode = new UniqueSpecificationNode();
            this.uniqueSpecificationNode.Parse(context);
            context.SkipToken("OPEN");
            this.uniqueColumnListNode = new UniqueColumnListNode();
            this.uniqueColumnListNode.Parse(context);
            context.SkipToken("CLOSE");
        }

        #endregion
    }

    class UniqueColumnListNode : INode
    {
        private ColumnNameListNode columnNameListNode;

        public IList<string> Columns
        {
            get { return this.columnNameListNode.Names; }
        }

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            this.columnNameListNode = new ColumnNameListNode();
            this.columnNameListNode.Parse(context);
        }

        #endregion
    }

    class ReferentialConstraintDefinitionNode : INode
    {

        private ColumnNameListNode columnNameListNode;
        private ReferencesSpecificationNode referencesSpecificationNode;

        #region INode メンバ

        /// <summary>
        /// FOREIGN KEY, then a parenthesised column list, then the references clause.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            context.SkipToken("FOREIGN");
            context.SkipToken("KEY");
            context.SkipToken("OPEN");
            this.columnNameListNode = new ColumnNameListNode();
            this.columnNameListNode.Parse(context);
            context.SkipToken("CLOSE");
            this.referencesSpecificationNode = new ReferencesSpecificationNode();
            this.referencesSpecificationNode.Parse(context);
        }

        #endregion
    }

    class DataTypeNode : IDataTypeNode
    {
        private DataTypeCommonNode dataTypeCommonNode;

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            this.dataTypeCommonNode = new DataTypeCommonNode();
            this.dataTypeCommonNode.Parse(context);
        }

        #endregion

        #region IDataTypeNode メンバ

        public SqlDataType GetDataType()
        {
            return this.dataTypeCommonNode.GetDataType();
        }

        #endregion
    }

    class DataTypeCommonNode : IDataTypeNode
    {
        private SqlDataTypes type;
        private IDataTypeNode typeNode;

        #region IDataTypeNode メンバ

        /// <summary>
        /// Every kind except BOOLEAN sets typeNode and delegates to it. BOOLEAN has no parameters
        /// and returns the stored type.
        /// </summary>
        public SqlDataType GetDataType()
        {
            if (this.typeNode != null)
            {
                return this.typeNode.GetDataType();
            }
            return new SqlDataType(this.type);
        }

        #endregion

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // Dispatches on the first token of the type. Each child re-reads that token and
            // consumes it, except BOOLEAN, which is consumed here.
            switch (context.CurrentToken.Def)
            {
                // BOOLEAN
                case "BOOLEAN":
                    this.type = SqlDataTypes.Boolean;
                    context.SkipToken("BOOLEAN");
                    break;
                // CHARACTER
                case "CHAR":
                case "CHARACTER":
                case "VARCHAR":
                case "<CharacterString>":
                    this.typeNode = new CharacterStringTypeNode();
                    this.typeNode.Parse(context);
                    break;
                // NATIONAL CHARACTER
                case "NATIONAL":
                case "NCHAR":
                case "NVARCHAR":
                case "<NationalCharacterString>":
                    this.typeNode = new NationalCharacterStringTypeNode();
                    this.typeNode.Parse(context);
                    break;
                // NUMERIC
                case "INTEGER":
                case "INT":
                case "SMALLINT":
                case "NUMERIC":
                case "DECIMAL":
                case "DEC":
                case "FLOAT":
                case "REAL":
                case "DOUBLE":
                case "<Numeric>":
                    this.typeNode = new NumericTypeNode();
                    this.typeNode.Parse(context);
                    break;
                // DateTime
                case "DATE":
                case "TIME":
                case "TIMESTAMP":
                case "<DateTime>":
                    this.typeNode = new DateTimeTypeNode();
                    this.typeNode.Parse(context);
                    break;
                default:
                    // Keywords the scanner knows that have no case here, such as CLOB, BLOB or
                    // INTERVAL, throw here, as do plain identifiers.
                    throw new NotImplementedException();
            }
        }

        #endregion
    }

    class CharacterStringTypeNode : IDataTypeNode
    {
        private SqlDataTypes type;

        private CharLengthNode charLengthNode;

        #region IDataTypeNode メンバ

        /// <summary>
        /// Precision carries the declared length, or null when no length was written.
        /// </summary>
        public SqlDataType GetDataType()
        {
            return new SqlDataType(
                this.type,
                this.charLengthNode != null ? new int?(this.charLengthNode.Value) : null);
        }

        #endregion

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // VARCHAR <OPEN> <Num> <CLOSE>
            if (context.Match("VARCHAR"))
            {
                this.type = SqlDataTypes.Varchar;
                context.SkipToken("VARCHAR");
                this.charLengthNode = new CharLengthNode();
                this.charLengthNode.Parse(context);
            }
            // CHARACTER ( VARYING:1 <OPEN> <Num> <CLOSE> )?
            else if (context.MatchAny("CHAR", "CHARACTER"))
            {
                CharOrCharacterNode charOrCharacter = new CharOrCharacterNode();
                charOrCharacter.Parse(context);
                // The type starts as Char from the CHAR or CHARACTER keyword and becomes Varchar
                // only when VARYING follows.
                this.type = charOrCharacter.GetDataType().Type;

                // CHARACTER VARYING requires a length, while plain CHAR takes an optional one.
                // Without a length the builder maps CHAR to char?.
                if (context.Match("VARYING"))
                {
                    this.type = SqlDataTypes.Varchar;
                    context.SkipToken("VARYING");
                    this.charLengthNode = new CharLengthNode();
                    this.charLengthNode.Parse(context);
                }
                else if (context.Match("OPEN"))
                {
                    this.charLengthNode = new CharLengthNode();
                    this.charLengthNode.Parse(context);
                }
            }
        }

        #endregion
    }

    class CharLengthNode : INode
    {
        private int value;

        public int Value
        {
            get { return this.value; }
        }

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            context.SkipToken("OPEN");
            // The number is read before NUM is skipped. A DBL token such as 10.5 fails the Int32
            // parse before the NUM check.
            this.value = context.ValueAsInt32;
            context.SkipToken("NUM");
            context.SkipToken("CLOSE");
        }

        #endregion
    }

    class CharOrCharacterNode : IDataTypeNode
    {
        private SqlDataTypes type;

        #region IDataTypeNode メンバ

        public SqlDataType GetDataType()
        {
            return new SqlDataType(this.type);
        }

        #endregion

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // This node always reports Char. Callers replace that with Varchar, NChar or NVarchar
            // when VARYING or NATIONAL is present.
            this.type = SqlDataTypes.Char;
            context.SkipTokenAny("CHAR", "CHARACTER");
        }

        #endregion
    }

    class NationalCharacterStringTypeNode : IDataTypeNode
    {
        private SqlDataTypes type;

        private CharLengthNode charLengthNode;

        #region IDataTypeNode メンバ

        public SqlDataType GetDataType()
        {
            return new SqlDataType(
                this.type,
                this.charLengthNode != null ? new int?(this.charLengthNode.Value) : null);
        }

        #endregion

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // NATIONAL ( CHAR | CHARACTER ) ( VARYING:1 | <OPEN> <Num> <CLOSE> )?
            if (context.Match("NATIONAL"))
            {
                context.SkipToken("NATIONAL");
                CharOrCharacterNode charOrCharacter = new CharOrCharacterNode();
                charOrCharacter.Parse(context);
                // NATIONAL CHAR and NATIONAL CHARACTER both map to NChar, and VARYING switches
                // that to NVarchar.
                this.type = SqlDataTypes.NChar;

                if (context.Match("VARYING"))
                {
                    this.type = SqlDataTypes.NVarchar;
                    context.SkipToken("VARYING");
                    this.charLengthNode = new CharLengthNode();
                    this.charLengthNode.Parse(context);
                }
                else if (context.Match("OPEN"))
                {
                    this.charLengthNode = new CharLengthNode();
                    this.charLengthNode.Parse(context);
                }
            }
            // NCHAR ( VARYING | <OPEN> <Num> <CLOSE> )?
            else if (context.Match("NCHAR"))
            {
                this.type = SqlDataTypes.NChar;
                context.SkipToken("NCHAR");

                if (context.Match("VARYING"))
                {
                    this.type = SqlDataTypes.NVarchar;
                    context.SkipToken("VARYING");
                    this.charLengthNode = new CharLengthNode();
                    this.charLengthNode.Parse(context);
                }
                else if (context.Match("OPEN"))
                {
                    this.charLengthNode = new CharLengthNode();
                    this.charLengthNode.Parse(context);
                }
            }
            // NVARCHAR <OPEN> <Num> <CLOSE>
            else if (context.Match("NVARCHAR"))
            {
                // NVARCHAR requires a length, so a bare NVARCHAR throws Expected OPEN.
                this.type = SqlDataTypes.NVarchar;
                context.SkipToken("NVARCHAR");
                this.charLengthNode = new CharLengthNode();
                this.charLengthNode.Parse(context);
            }
        }

        #endregion
    }

    class NumericTypeNode : IDataTypeNode
    {
        private IDataTypeNode numericNode;

        #region IDataTypeNode メンバ

        public SqlDataType GetDataType()
        {
            return this.numericNode.GetDataType();
        }

        #endregion

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // Splits exact and approximate kinds. The chosen child consumes the keyword when Parse
            // is called after the switch.
            switch (context.CurrentToken.Def)
            {
                // EXACT
                case "INTEGER":
                case "INT":
                case "SMALLINT":
                case "NUMERIC":
                case "DECIMAL":
                case "DEC":
                case "<ExactNumeric>":
                    this.numericNode = new ExactNumericTypeNode();
                    break;
                // APPROXIMATE
                case "REAL":
                case "FLOAT":
                case "DOUBLE":
                case "<ApproximateNumeric>":
                    this.numericNode = new ApproximateNumericType();
                    break;
                default:
                    throw new NotImplementedException();
            }
            this.numericNode.Parse(context);
        }

        #endregion
    }

    class ExactNumericTypeNode : IDataTypeNode
    {
        private SqlDataTypes type;

        private PrecisionNode precisionNode;

        private ScaleNode scaleNode;

        private ExactIntegerTypeNode exactIntegerTypeNode;

        #region IDataTypeNode メンバ

        public SqlDataType GetDataType()
        {
            // Integer kinds come from the integer sub-node. Otherwise the result is Decimal with
            // optional precision and scale, so DECIMAL(10,2) gives precision 10 and scale 2, and
            // DEC gives both null.
            if (this.exactIntegerTypeNode != null)
            {
                return this.exactIntegerTypeNode.GetDataType();
            }
            else
            {
                return new SqlDataType(
                    this.type,
                    this.precisionNode != null ? new int?(this.precisionNode.Value) : null,
                    this.scaleNode != null ? new int?(this.scaleNode.Value) : null);
            }
        }

        #endregion

        #region INode メンバ

        public void Parse(SqlParseContext context)
        {
            // ( NUMERIC | DECIMAL | DEC ) 
            //   ( <OPEN> <Num> ( <COMMA> <Num> )? <CLOSE> )?
            if (context.MatchAny("NUMERIC", "DECIMAL", "DEC"))
            {
                // NUMERIC, DECIMAL and DEC all become Decimal.
                this.type = SqlDataTypes.Decimal;
                context.SkipTokenAny("NUMERIC", "DECIMAL", "DEC");
                if (context.Match("OPEN"))
                {
                    context.SkipToken("OPEN");
                    this.precisionNode = new PrecisionNode();
                    this.precisionNode.Parse(context);
                    // A scale can follow only a precision inside the same parentheses.
                    if (context.Match("COMMA"))
                    {
                        context.SkipToken("COMMA");
                        this.scaleNode = new ScaleNode();
                        this.scaleNode.Parse(context);
                    }
                    context.SkipToken("CLOSE");
                }
            }
            else
            {
                // INTEGER, INT and SMALLINT reach this branch.
                this.exactIntegerTypeNode = new ExactIntegerTypeNode();
                this.exactIntegerTypeNode.Parse(context);
            }
        }

        #endregion
    }
}

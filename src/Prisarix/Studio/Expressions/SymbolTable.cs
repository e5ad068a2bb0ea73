/*
 * Holds named values for expression evaluation in an ordered list, found by exact name match. Each
 * entry holds either a fixed Value or a VariableValue callback that GetValue invokes on every
 * read. Names that are not found resolve to a shared undef entry rather than null.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.AutoTest;

namespace Prisarix.Studio.Expressions
{
    class SymbolTable
    {
        List<SymbolTableObject> symbolTableObjectsList = new List<SymbolTableObject>();

        public SymbolTableObject undefObj;//not found objects name

        public List<SymbolTableObject> SymbolTableObjects
        {
            get
            {
                return this.symbolTableObjectsList;
            }
        }
        public SymbolTable(Parser parser)
        {
            undefObj = new SymbolTableObject("undef", SymbolTableObjectsType.undef);

        }

        /// <summary>
        /// Appends without a duplicate check; since Find returns the first match, a later object
        /// with an existing name is never found.
        /// </summary>
        public SymbolTableObject NewObj(string name, SymbolTableObjectsType type, SymbolTableObject.VariableValue value)
        {
            SymbolTableObject obj = new SymbolTableObject(name, type, value);
            this.symbolTableObjectsList.Add(obj);
            return obj;
        }

        /// <summary>
        /// Linear, case-sensitive ordinal search; callers must compare the result with undefObj,
        /// not null, to detect a missing name.
        /// </summary>
        public SymbolTableObject Find(string name)
        {
            foreach (var item in this.symbolTableObjectsList)
            {
                if (item.Name == name)
                {
                    return item;
                }

            }
            return this.undefObj;
        }

        /// <summary>
        /// Same ordering rule as NewObj: the added objects go after existing ones and lose any name
        /// clash.
        /// </summary>
        public void AddRange(List<SymbolTableObject> objects)
        {
            symbolTableObjectsList.AddRange(objects);
        }
    }

    public class SymbolTableObject
    {
        public string Name;
        public SymbolTableObjectsType Type;
        public SymbolTableObject(string name, SymbolTableObjectsType type) : this(name, type, null) { }

        public SymbolTableObject(string name, Type type) : this(name, type, null) { }
        public SymbolTableObject(string name, SymbolTableObjectsType type, VariableValue value)
        {
            this.Name = name;
            this.Type = type;
            this.VarValue = value;
        }

        public SymbolTableObject(string name, Type type, VariableValue value)
        {
            this.Type = SymbolTableObjectsType.undef;

            if (type == typeof(double) || type == typeof(float))
            {
                this.Type = SymbolTableObjectsType.@double;
            }
            if (type == typeof(int) || type == typeof(long) || type == typeof(short))
            {
                this.Type = SymbolTableObjectsType.@int;
            }
            if (type == typeof(string))
            {
                this.Type = SymbolTableObjectsType.@void;
            }
            if (type == typeof(bool))
            {
                this.Type = SymbolTableObjectsType.@bool;
            }

            this.Name = name;
            this.VarValue = value;
        }
        public VariableValue VarValue { get; set; } = null;

        /// <summary>
        /// When the callback is set it takes precedence, so a stored Value is ignored until
        /// VarValue is null.
        /// </summary>
        public object GetValue()
        {
            if (VarValue == null)
            {
                return Value;
            }
            return VarValue();
        }

        public object Value { get; set; }

        public delegate object VariableValue();
    }
}

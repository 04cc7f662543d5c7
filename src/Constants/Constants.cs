/*
 * Defines named numeric constants and a static registry of them keyed by id, holding π and e. Each
 * constant carries an id, a display name, a value and a last-usage time, and starts with IsTrial
 * set to true.
 */
using System;
using System.Collections.Generic;

namespace Blackboard_Calculator_WP7.Constants
{
    public class Constant
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public double Value { get; set; }

        public DateTime LastUsageTime { get; set; }

        public bool IsTrial { get; set; }
        
        public Constant()
        {
            this.IsTrial = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so IsTrial is true for every constant built
        /// here.
        /// </summary>
        public Constant(string id, string name, double value)
            : this()
        {
            this.Id = id;
            this.Name = name;
            this.Value = value;
        }

        static Constant()
        {
            Items = new Dictionary<string, Constant> 
            { 
                { "PI", new PI() },  
                { "E", new E() },
            };
        }

        public static Dictionary<string, Constant> Items;        
    }

    public class PI : Constant
    {
        public PI()
            : base("PI", "π", Math.PI) { }
    }

    public class E : Constant
    {
        public E()
             : base("E", "e", Math.E) { }
    }
}

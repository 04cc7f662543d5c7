/*
 * Holds one node of a default expression tree and saves it to XML or loads it back. A node carries
 * an optional operation, a unit, a value, a relative element id, a value type and child argument
 * nodes. Serialize writes the node's attributes, then OperationId and UnitId elements holding ids,
 * then an Arguments element with each child written recursively. Deserialize walks the same
 * layout. It uses the Arguments element as the switch between reading this node and reading its
 * children.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    public class CellDefaultExpression
    {
        public Operations.Operation Operation { get; set; }
        public string Value { get; set; }
        public Units.ExpressionUnit Unit { get; set; }
        public string RelativeElementId { get; set; }
        /// <summary>
        /// Child nodes, written and read in list order. The constructor creates the list, so
        /// Serialize can loop over it and Deserialize can add to it without null checks.
        /// </summary>
        public List<CellDefaultExpression> Arguments { get; set; }

        public DefaultExpressionValueType Type { get; set; }

        public CellDefaultExpression()
        {
            this.Arguments = new List<CellDefaultExpression>();
        }

        public void Serialize(XmlWriter writer)
        {
            writer.WriteStartElement("DefaultExpression");
            writer.WriteAttributeString("Value", this.Value);
            writer.WriteAttributeString("RelativeElementId", this.RelativeElementId);
            // The enum is stored as its integer text. Deserialize reads it back with
            // Convert.ToInt32, which turns a missing attribute into 0.
            writer.WriteAttributeString("Type", Convert.ToString((int)this.Type));
            writer.WriteStartElement("OperationId");
            // A null Operation or Unit is written as empty text, and Deserialize maps empty text
            // back to null.
            writer.WriteValue(this.Operation == null ? string.Empty : this.Operation.Id);
            writer.WriteEndElement();
            writer.WriteStartElement("UnitId");
            writer.WriteValue(this.Unit == null ? string.Empty : this.Unit.Id);
            writer.WriteEndElement();
            writer.WriteStartElement("Arguments");
            foreach (CellDefaultExpression argument in this.Arguments)
                argument.Serialize(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public void Deserialize(XmlReader reader)
        {
            // Until the Arguments element is seen, a DefaultExpression element describes this node
            // itself. After it, every DefaultExpression element is a child. This depends on
            // Serialize writing OperationId and UnitId before Arguments.
            bool subTree = false;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "DefaultExpression")
                    {
                        if (subTree)
                        {
                            CellDefaultExpression argument = new CellDefaultExpression();
                            // The child gets its own subtree reader, and its first Read lands on
                            // its own DefaultExpression element, so it takes the non-child branch.
                            // Nested OperationId and UnitId elements are consumed there, not by
                            // this node.
                            argument.Deserialize(reader.ReadSubtree());
                            this.Arguments.Add(argument);
                        }
                        else
                        {
                            this.Value = reader.GetAttribute("Value");
                            // An empty or missing RelativeElementId becomes null, while Value
                            // keeps whatever GetAttribute returned.
                            this.RelativeElementId = string.IsNullOrEmpty(reader.GetAttribute("RelativeElementId")) ? null : reader.GetAttribute("RelativeElementId");
                            this.Type = (DefaultExpressionValueType)Convert.ToInt32(reader.GetAttribute("Type"));
                        }
                    }
                    if (reader.LocalName == "OperationId")
                    {
                        // Read steps from the element into its content, so Value then holds the id
                        // text.
                        reader.Read();
                        string id = reader.Value;
                        // A non-empty id is looked up in the Operation.Items registry by the same
                        // Id that Serialize wrote.
                        this.Operation = string.IsNullOrEmpty(id) ? null : Operations.Operation.Items[id];
                    }
                    if (reader.LocalName == "UnitId")
                    {
                        reader.Read();
                        string id = reader.Value;
                        this.Unit = string.IsNullOrEmpty(id) ? null : Units.ExpressionUnit.Items[id];
                    }
                    if (reader.LocalName == "Arguments")
                    {
                        subTree = true;
                    }
                }
            }
        }
    }
}

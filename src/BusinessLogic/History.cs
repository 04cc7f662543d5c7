using System.Collections.Generic;
using System.Windows;
using System.Windows.Resources;
using System;
using System.IO;
using Blackboard_Calculator_WP7.Operations;
using Blackboard_Calculator_WP7.Units;
using System.Xml;
using System.Text;
using System.Linq;

namespace Blackboard_Calculator_WP7.BusinessLogic
{
    /// <summary>
    /// Boards taken off the blackboard, each kept as Board.Serialize text under a new Guid key.
    /// Every change is written to isolated storage by assigning this object to Settings.History.
    /// </summary>
    public class History
    {
        public Dictionary<string, string> Container;

        private Board templates;
        /// <summary>
        /// Read once from the Templates/Templates.xml resource and cached; templates never go into
        /// Container and are not stored.
        /// </summary>
        public Board Templates
        {
            get
            {
                if (templates == null)
                {
                    StreamResourceInfo resource = Application.GetResourceStream(new Uri("Templates/Templates.xml", UriKind.Relative));
                    using (StreamReader reader = new StreamReader(resource.Stream))
                    {
                        templates = Board.Deserialize(reader.ReadToEnd());
                    }
                }
                return templates;
            }
        }

        public History()
        {
            Container = new Dictionary<string, string>();
        }

        public void Add(Board board)
        {
            // An empty board is not kept and does not trigger a save.
            if (board.Elements.Count > 0)
            {
                Container.Add(Guid.NewGuid().ToString(), board.Serialize());
                Settings.History = this;
            }
        }

        public void Replace(string boardId, Board board)
        {
            // The indexer adds the key when it is missing, so Replace also works as an add.
            Container[boardId] = board.Serialize();
            Settings.History = this;
        }

        public void Remove(string boardId)
        {
            Container.Remove(boardId);
            Settings.History = this;
        }

        public void ClearOldHistory(DateTime olderThanDate)
        {
            List<string> keysToRemove = new List<string>();
            // Keys are copied because Container[key] is assigned inside the loop, which would make
            // enumerating Keys directly throw InvalidOperationException.
            foreach (string key in Container.Keys.ToList())
            {
                Board board = Board.Deserialize(Container[key]);
                // Removes elements stamped at or before the date, inclusive. A board left with no
                // elements is dropped after the loop; the others are stored back trimmed.
                board.DeleteElements(board.Elements.Values.Where(item => item.Timestamp <= olderThanDate).Select(item => item.Id).ToList());
                if (board.Elements.Count == 0)
                    keysToRemove.Add(key);
                else
                    Container[key] = board.Serialize();
            }
            foreach (string key in keysToRemove)
                Container.Remove(key);
            Settings.History = this;
        }
        
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                writer.WriteStartElement("History");
                foreach(string boardId in Container.Keys)
                {
                    writer.WriteStartElement("HistoryBoard");
                    writer.WriteAttributeString("BoardId", boardId);
                    // The board XML is written as escaped text content, not as child elements;
                    // Deserialize gets it back unescaped from the text node.
                    writer.WriteString(Container[boardId]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return sb.ToString();
        }

        public static History Deserialize(string xmlData)
        {
            History history = new History();
            // Null or empty input, as when nothing is stored yet, gives an empty History.
            if (!string.IsNullOrEmpty(xmlData))
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xmlData)))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "HistoryBoard")
                        {
                            string boardId = reader.GetAttribute("BoardId");
                            // Moves onto the text node inside HistoryBoard, whose Value is the
                            // board text. A repeated BoardId makes Add throw ArgumentException.
                            reader.Read();
                            history.Container.Add(boardId, reader.Value);
                        }
                    }
                }
            }
            return history;
        } 
    }
}

// Replacement for Mono's Mono.Xml.SecurityParser: loads an XML string and gives it back as a
// System.Security.SecurityElement tree (tag, attributes, text, children). Parsing is handed to
// System.Xml (XmlReader), so malformed XML throws System.Xml.XmlException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
    /// <summary>
    /// XML to SecurityElement. Attribute values and text are stored escaped, as SecurityElement
    /// expects, so SecurityElement.Attribute(name) and Text give back the plain values. An element's
    /// Text is its own character data (text and CDATA, whitespace-only runs between elements
    /// dropped), or null when it has none; comments and processing instructions are skipped.
    /// </summary>
    public class SecurityParser
    {
        private SecurityElement _root;

        /// <summary>Creates a parser with nothing loaded (ToXml returns null until LoadXml).</summary>
        public SecurityParser()
        {
        }

        /// <summary>Parses <paramref name="xml"/>, replacing anything loaded before.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="xml"/> is null.</exception>
        /// <exception cref="XmlException">The text is not well-formed XML.</exception>
        public void LoadXml(string xml)
        {
            if (xml == null) throw new ArgumentNullException(nameof(xml));
            _root = null;

            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null,
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                IgnoreWhitespace = true,
                CloseInput = true,
            };

            SecurityElement root = null;
            Stack<SecurityElement> open = new Stack<SecurityElement>();
            Stack<StringBuilder> texts = new Stack<StringBuilder>();

            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                        {
                            SecurityElement element = new SecurityElement(reader.Name);
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
                                } while (reader.MoveToNextAttribute());
                                reader.MoveToElement();
                            }
                            if (open.Count == 0) root = element;
                            else open.Peek().AddChild(element);

                            if (!reader.IsEmptyElement)
                            {
                                open.Push(element);
                                texts.Push(new StringBuilder());
                            }
                            break;
                        }
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.SignificantWhitespace:
                            if (texts.Count > 0) texts.Peek().Append(reader.Value);
                            break;
                        case XmlNodeType.EndElement:
                        {
                            SecurityElement element = open.Pop();
                            StringBuilder text = texts.Pop();
                            if (text.Length > 0) element.Text = SecurityElement.Escape(text.ToString());
                            break;
                        }
                    }
                }
            }
            _root = root;
        }

        /// <summary>The root element of the last loaded document, or null if nothing was loaded.</summary>
        public SecurityElement ToXml()
        {
            return _root;
        }
    }
}

/*
 * Reflection-based XML loader that turns each child of the root element into an object and returns
 * them as a list. A node's type comes from its class attribute or its element name, resolved with
 * Type.GetType. Attributes and child elements are matched to instance fields by name, optionally
 * with a prefix. Scalars are parsed with the invariant culture, nested nodes recurse, and list or
 * array fields are filled from their children. A verbose log accumulates during each parse and is
 * written once at the end; onParseNode fires for every object built.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Globalization;


public class XMLParser
{
    /// <summary>
    /// Extra indent added per nesting level in the verbose log.
    /// </summary>
    private const string LOG_PREFIX = "    ";

    private bool m_verbose;

    /// <summary>
    /// Reset at the start of each XML_parseText and appended to by addVerboseLine.
    /// </summary>
    private string m_log;

    /// <summary>
    /// Field-name prefix for the current parse. It is set in XML_parseText and read by
    /// findMatchingFieldInfo, so it holds for the whole of one parse.
    /// </summary>
    private string m_prefix;

    /// <summary>
    /// Name of the field that receives a text-only node's text when the node's own type is not a
    /// scalar.
    /// </summary>
    private string m_defaultCDATAField;

    public delegate void XMLParserEvent(object a_objectParsed);

    /// <summary>
    /// Called with every non-null object built, nested ones included, with children reported before
    /// their parents.
    /// </summary>
    public XMLParserEvent onParseNode;

    public XMLParserEvent onFinishParse;


    public XMLParser(bool a_verbose)
    {
        this.m_verbose = a_verbose;
        this.m_defaultCDATAField = string.Empty;
    }

    public XMLParser(bool a_verbose, string a_defaultCDATAField)
    {
        this.m_verbose = a_verbose;
        this.m_defaultCDATAField = a_defaultCDATAField;
    }

    public List<T> XML_parseFile<T>(string a_fileName)
    {
        return XML_parseFile<T>(a_fileName, string.Empty);
    }

    public List<T> XML_parseFile<T>(string a_fileName, string a_fieldPrefix)
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        return XML_parseFile<T>((TextAsset)Resources.Load(a_fileName), a_fieldPrefix);
    }

    public List<T> XML_parseFile<T>(TextAsset textAsset, string a_fieldPrefix)
    {
        return XML_parseText<T>(textAsset.text, a_fieldPrefix);
    }
    public List<T> XML_parseText<T>(string a_text, string a_fieldPrefix)
    {
        
        
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.IgnoreComments = true;

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(a_text);
        XmlNode rootNode = doc.DocumentElement;
        this.m_prefix = a_fieldPrefix;
        List<T> list = new List<T>();
        this.m_log = string.Empty;
        
        try
        {
            // Only top-level comments are skipped. Each remaining child is read with no type hint,
            // so it must resolve its own type, and the cast to T fails if it resolves to an
            // incompatible type.
            var enumerable = from n in rootNode.ChildNodes.Cast<XmlNode>() where n.NodeType != XmlNodeType.Comment select n;
            foreach (XmlNode child in enumerable)
            {
                list.Add((T)XML_readNode(child, string.Empty));
            }
        }
        catch (Exception e)
        {
            throw e;
        }
        finally
        {
            // The log is written even when parsing throws.
            if (m_verbose)
            {
                Debug.Log(this.m_log);
            }
        }
        
        return list;
    }

    private object XML_readNode(XmlNode a_node, string a_logPrefix, Type a_type = null)
    {
        string name = a_node.Name;
        object obj = null;
        this.addVerboseLine(a_logPrefix + "Reading node " + name);

        //Class form the node name or the name atribute (in case of generic)
        Type type = this.getClassTypeFromNode(a_node);
        // A node with no resolvable type falls back to the type the caller expects, as list items
        // do.
        if (type == null)
        {
            type = a_type;
        }
        bool onlyCData = this.onlyContainsCDATA(a_node);

        if (type != null)
        {

            // String has no parameterless constructor, so it cannot go through Activator, and
            // takes this path instead.
            if (type == typeof(string))
            {
                obj = Convert.ChangeType(string.Empty, type);
            }
            else
            {
                obj = Activator.CreateInstance(type);
            }

            // Private fields are matched as well as public ones.
            FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            //Check attributes
            foreach (XmlAttribute xmlAttribute in a_node.Attributes)
            {
                string localName = xmlAttribute.Name;
                string value = xmlAttribute.Value;
                // Types whose assembly name contains UnityEngine are matched without the prefix,
                // so attribute x on a Vector3 node matches field x even when a prefix is set.
                FieldInfo fieldInfo = findMatchingFieldInfo(fields, localName, !type.Assembly.FullName.Contains("UnityEngine"));
                if (fieldInfo != null)
                {
                    //Attribute directly setted
                    fieldInfo.SetValue(obj, getTypedValue(fieldInfo, value));

                }
                else
                {
                    this.addVerboseLine(LOG_PREFIX + a_logPrefix + "+ WARNING - Class field '" + localName + "' not found in class '" + type.Name + "'");
                }
            }
            if (onlyCData)
            {

                this.addVerboseLine(LOG_PREFIX + a_logPrefix + "+ WARNING - ONLY TEXT NODE '" + name + "'");
                // Scalar types are built directly from the text; for example, <Item
                // class="System.Int32">5</Item> yields a boxed 5. A null result means a non-scalar
                // type, whose text goes into the default CDATA field; without that field the
                // object becomes null and onParseNode is not fired.
                object typedValue = getTypedValue(type, a_node.InnerText);
                if (typedValue == null)
                {
                    //Search for the default cdata field
                    FieldInfo fieldInfo2 = findMatchingFieldInfo(fields, this.m_defaultCDATAField, !type.Assembly.FullName.Contains("UnityEngine"));
                    if (fieldInfo2 != null)
                    {
                        fieldInfo2.SetValue(obj, getTypedValue(fieldInfo2, a_node.InnerText));
                    }
                    else
                    {
                        obj = typedValue;
                    }
                }
                else
                {
                    obj = typedValue;
                }
            }
            else
            {
                // Child comments are not filtered here; a comment's name matches no field, so it
                // only logs a warning.
                foreach (XmlNode node in a_node.ChildNodes)
                {
                    //Search for class field in childs
                    string childName = node.Name;
                    addVerboseLine(LOG_PREFIX+ a_logPrefix+"+ Child name : "+ childName);
                    FieldInfo childFieldInfo = findMatchingFieldInfo(fields, childName, !type.Assembly.FullName.Contains("UnityEngine"));

                    if (childFieldInfo != null)
                    {
                        bool hasAttributes = node.Attributes != null && node.Attributes.Count>0;
                        // A child with no attributes and a single text or CDATA child is parsed as
                        // a scalar of the field's type; for example, <speed>2.5</speed> into a
                        // float field gives 2.5f.
                        if (!hasAttributes && this.onlyContainsCDATA(node))
                        {
                            // (1) <number> 8 </number>  Text only, not attributes
                            //Node non clasified
                            this.addVerboseLine(LOG_PREFIX + a_logPrefix + "+ Text only");
                            childFieldInfo.SetValue(obj, this.getTypedValue(childFieldInfo, node.InnerText));
                        }
                        else
                        {
                            int childrenCount = node.ChildNodes.Cast<XmlNode>().Where(n => n.NodeType != XmlNodeType.Comment).Count();
                            this.addVerboseLine(LOG_PREFIX + a_logPrefix + "+ Children count :" + childrenCount);
                            // Anything implementing IList is treated as a collection, and arrays
                            // qualify.
                            if (!childFieldInfo.FieldType.GetInterfaces().Contains(typeof(IList)))
                            {
                                //Case 2.- (2.1) <player> (other classfields) </player>
                                Type classTypeFromNode = getClassTypeFromNode(node);
                                addVerboseLine(LOG_PREFIX + a_logPrefix + "+ Single class field");
                                // A single nested object must resolve to exactly the field's type,
                                // so a subclass or an unresolvable name is skipped with a warning.
                                // Because the element name must also match the field name, this
                                // usually needs a class attribute.
                                if (classTypeFromNode != null && classTypeFromNode == childFieldInfo.FieldType)
                                {
                                    // No type hint is passed, since the node's own type was just
                                    // checked.
                                    childFieldInfo.SetValue(obj, XML_readNode(node, a_logPrefix + LOG_PREFIX));
                                }
                                else
                                {
                                    this.addVerboseLine(LOG_PREFIX + a_logPrefix + "+ WARNING - Class field of type '" + (classTypeFromNode != null ? classTypeFromNode.Name : childName) + "' not found");
                                }

                            }
                            else
                            {
                                //Case 3.- List<*>

                                //The complex node type is in the class attribute of list node or in the name of the first child node

                                Type collectionType;
                                // The item type comes from the list node's class attribute, else
                                // from its first non-comment child. With neither, it comes from the
                                // field's element type.
                                if (node.Attributes["class"] != null && node.Attributes["class"].Value.Trim() != string.Empty)
                                {
                                    // An unqualified name passed to Type.GetType finds only types
                                    // in the calling assembly or mscorlib.
                                    collectionType = Type.GetType(node.Attributes["class"].Value.Trim());
                                }
                                else
                                {
                                    XmlNode firstItem = node.ChildNodes.Cast<XmlNode>().Where(n => n.NodeType != XmlNodeType.Comment).FirstOrDefault();
                                    if (firstItem != null)
                                    {
                                        // The first item's element name or class attribute sets
                                        // the list's item type. Each item is still built from its
                                        // own resolved type when it has one.
                                        collectionType = getClassTypeFromNode(firstItem);
                                    }
                                    else
                                    {
                                        // An empty list node takes the field's element type, for
                                        // example int for both int[] and List<int>.
                                        collectionType = childFieldInfo.FieldType.IsArray ? childFieldInfo.FieldType.GetElementType() : childFieldInfo.FieldType.GetGenericArguments().FirstOrDefault();
                                    }
                                }

                                addVerboseLine(LOG_PREFIX + a_logPrefix + "+ Collection class field ('" + childFieldInfo.FieldType.Name + "')");
                                if (childFieldInfo.FieldType.GetInterfaces().Contains(typeof(IList)))
                                {

                                    var genericListType = typeof(List<>);
                                    Type constructedListType = genericListType.MakeGenericType(collectionType);
                                    // Items are gathered in a List of the item type first, so
                                    // arrays can be sized afterwards.
                                    IList list = (IList)Activator.CreateInstance(constructedListType);


                                    foreach (XmlNode listChild in node.ChildNodes.Cast<XmlNode>().Where(n => n.NodeType != XmlNodeType.Comment))
                                    {
                                        list.Add(this.XML_readNode(listChild, a_logPrefix + LOG_PREFIX, collectionType));
                                    }

                                    if (childFieldInfo.FieldType.IsArray)
                                    {
                                        // Example: three items for a float[] field give a float[3]
                                        // holding them in document order.
                                        Array array = Array.CreateInstance(childFieldInfo.FieldType.GetElementType(), list.Count);
                                        list.CopyTo(array, 0);
                                        childFieldInfo.SetValue(obj, array);
                                    }
                                    else
                                    {
                                        // Non-array IList fields receive the List of the item type
                                        // directly, so the field's type must accept that instance.
                                        childFieldInfo.SetValue(obj, list);
                                    }
                                }
                                else
                                {
                                    this.addVerboseLine(a_logPrefix + "+ WARNING - Class field '" + childName + "' must of type List<T>");
                                }
                            }
                        }

                    }
                    else
                    {
                        this.addVerboseLine(LOG_PREFIX + a_logPrefix + "+ WARNING - Class field '" + childName + "' not found in class '" + type.Name + "'");
                    }
                }
            }
        }
        if (obj != null && this.onParseNode!=null)
        {
            this.onParseNode(obj);
        }
        this.addVerboseLine(a_logPrefix + "------------------");
        return obj;
    }

    private Type getClassTypeFromNode(XmlNode a_node)
    {
        Type type = null;
        // Only element nodes carry attributes; this logs the node's text when they are absent.
        if (a_node.Attributes == null)
        {
            Debug.LogError("Problem with null node " + a_node.InnerText);
        }
        if (a_node.Attributes["class"] != null && a_node.Attributes["class"].Value.Trim() != string.Empty)
        {
            // <node class="ClassName"> 
            type = Type.GetType(a_node.Attributes["class"].Value.Trim());
        }
        else
        {
            // Without a class attribute, the element name itself is tried as a type name, and the
            // result is null when no such type is found.
            type = Type.GetType(a_node.Name);
        }
        return type;
    }
    private FieldInfo findMatchingFieldInfo(FieldInfo[] a_fields, string a_name, bool a_usePrefix)
    {
        foreach (FieldInfo fieldInfo in a_fields)
        {
            // Exact, case-sensitive comparison against prefix plus name; for example, prefix m_
            // and attribute speed match field m_speed. The prefix is empty when a_usePrefix is
            // false.
            if (fieldInfo.Name == ((!a_usePrefix) ? string.Empty : this.m_prefix) + a_name)
            {
                return fieldInfo;
            }
        }
        return null;
    }
    private object getTypedValue(FieldInfo a_field, string a_value)
    {
        if (a_field != null)
        {
            return this.getTypedValue(a_field.FieldType, a_value);
        }
        return null;
    }
    /// <summary>
    /// Returns null for any unsupported type, which callers read as "not a scalar". Decimal, floating
    /// point and date parsing use the invariant culture.
    /// </summary>
    private object getTypedValue(Type a_type, string a_value)
    {
        if (a_type == typeof(string) || a_type == typeof(string))
        {
            // A literal backslash followed by n in the text becomes a newline.
            return a_value.Replace("\\n", "\n");
        }
        if (a_type == typeof(int))
        {
            return Convert.ToInt32(a_value);
        }
        if (a_type == typeof(bool))
        {
            // Only true or false in any letter case parse; 1 or 0 throw.
            return Convert.ToBoolean(a_value);
        }
        if (a_type == typeof(byte))
        {
            return Convert.ToByte(a_value);
        }
        if (a_type == typeof(char))
        {
            return Convert.ToChar(a_value);
        }
        if (a_type == typeof(sbyte))
        {
            return Convert.ToSByte(a_value);
        }
        if (a_type == typeof(decimal))
        {
            return Convert.ToDecimal(a_value, CultureInfo.InvariantCulture);
        }
        if (a_type == typeof(double))
        {
            return Convert.ToDouble(a_value, CultureInfo.InvariantCulture);
        }
        if (a_type == typeof(DateTime))
        {
            return Convert.ToDateTime(a_value, CultureInfo.InvariantCulture);
        }
        if (a_type == typeof(float))
        {
            return Convert.ToSingle(a_value, CultureInfo.InvariantCulture);
        }
        if (a_type.IsEnum)
        {
            // Enum names are matched case-sensitively, and numeric strings also parse.
            return Enum.Parse(a_type, a_value);
        }
        return null;
    }
    private bool onlyContainsCDATA(XmlNode a_node)
    {
        // A node counts as text-only when its sole child is text or CDATA. An empty element, or
        // one with a comment beside its text, does not.
        return a_node.ChildNodes.Count == 1 && (a_node.FirstChild.NodeType == XmlNodeType.CDATA || a_node.FirstChild.NodeType == XmlNodeType.Text);
    }
    private void addVerboseLine(string a_line)
    {
        // Each line starts with a newline and the XML Parser prefix, building one string that
        // XML_parseText prints.
        this.m_log = this.m_log + "\nXML Parser - " + a_line;
    }

    public static string ReadFile(string a_fileName)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder(string.Empty);
        // The path is under Application.dataPath, not Resources. Lines are appended without
        // separators, so line breaks are dropped.
        string filePath = Application.dataPath + "/" + a_fileName;
        if (System.IO.File.Exists(filePath))
        {
            //Read the text from directly from the test.txt file
            System.IO.StreamReader reader = System.IO.File.OpenText(filePath);
            do
            {
                string line = reader.ReadLine();
                if (line != null)
                    str.Append(line);
                else
                    break;
            } while (true);
            reader.Close();
        }
        else
        {
            Debug.LogWarning("File '" + filePath + "' doesnt exist");
        }
        // Returns an empty string when the file does not exist.
        return str.ToString();
    }
}

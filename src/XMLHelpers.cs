using System.Globalization;
using System.Xml;

public static class XMLHelpers
{
	/// <summary>
	/// The attribute is required: a missing one throws. Callers check optional attributes first.
	/// </summary>
	public static int ReadIntAttribute(XmlNode a_node, string a_attribute)
	{
		return int.Parse(ReadAttribute(a_node, a_attribute), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The attribute is required: a missing one throws. The value uses a dot as decimal separator.
	/// </summary>
	public static float ReadFloatAttribute(XmlNode a_node, string a_attribute)
	{
		return float.Parse(ReadAttribute(a_node, a_attribute), CultureInfo.InvariantCulture);
	}

	static string ReadAttribute(XmlNode a_node, string a_attribute)
	{
		XmlAttribute attribute = a_node.Attributes == null ? null : a_node.Attributes[a_attribute];
		if (attribute == null)
		{
			throw new XmlException("Missing attribute \"" + a_attribute + "\" on <" + a_node.Name + ">");
		}
		return attribute.Value;
	}
}

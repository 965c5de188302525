/*
 * Reads a dialogue tree from an XML text asset with XmlSerializer. The root holds node elements,
 * and each node has NPC text, a needquestvalues attribute and a list of answers.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine.Networking;

[XmlRoot("dialogue")]
public class dialog
{
    [XmlElement("node")]
    public Node[] nodes;


    /// <summary>
    /// Malformed XML throws from Deserialize, and a root that does not cast to dialog yields null.
    /// </summary>
    public static dialog Load(TextAsset _xml)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(dialog));
        StringReader reader = new StringReader(_xml.text);
        dialog dia = serializer.Deserialize(reader) as dialog;

        return dia;
    }
}

[System.Serializable]
public class Node
{
    [XmlElement("npctext")]
	public string NpcText;

    [XmlAttribute("needquestvalues")]
    public int needquestvalues;

    [XmlArray("answers")]
    [XmlArrayItem("answer")]
    public Answer[] answers;
}

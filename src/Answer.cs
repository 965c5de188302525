using System.Xml.Serialization;

/// <summary>
/// One answer of a dialogue node, read from an &lt;answer&gt; element like Node: the element's
/// text is the answer shown, the rest are attributes. An answer without questname always shows;
/// with one, it shows when that quest's stored value equals needquestvalue.
/// </summary>
[System.Serializable]
public class Answer
{
    [XmlText]
    public string text;

    [XmlAttribute("questname")]
    public string questname;

    [XmlAttribute("needquestvalue")]
    public int needquestvalue;

    /// <summary>
    /// Stored under questname when the answer is chosen; 0 leaves the quest as it is.
    /// </summary>
    [XmlAttribute("questvalue")]
    public int questvalue;

    /// <summary>
    /// "true" closes the dialogue.
    /// </summary>
    [XmlAttribute("end")]
    public string end;

    [XmlAttribute("exp")]
    public int exp;

    /// <summary>
    /// 1 or 2 plays that dialogue clip; 0 plays none.
    /// </summary>
    [XmlAttribute("sound")]
    public int sound;

    [XmlAttribute("nextNode")]
    public int nextNode;
}

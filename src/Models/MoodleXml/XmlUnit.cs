/*
 * Holds one unit of a numerical question in the shape XmlSerializer reads and writes: a multiplier
 * element and a unit_name element, both kept as strings. Each value has an ignored companion
 * Specified flag. By XmlSerializer's naming convention the element is written only when that flag
 * is true, so callers must set the flag along with the value.
 */
using System.Xml.Serialization;

namespace Quizgenerator.Models.MoodleXml
{
  [XmlRootAttribute(Namespace = "", IsNullable = false)]
  [XmlTypeAttribute(AnonymousType = true)]
  public class XmlUnit
  {
    private string multiplierField;

    private bool multiplierFieldSpecified;

    private string unitNameField;

    private bool unitNameFieldSpecified;

    /// <remarks/>
    [XmlElementAttribute("multiplier")]
    public string Multiplier
    {
      get
      {
        return this.multiplierField;
      }
      set
      {
        this.multiplierField = value;
      }
    }

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool MultiplierSpecified
    {
      get
      {
        return this.multiplierFieldSpecified;
      }
      set
      {
        this.multiplierFieldSpecified = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute("unit_name")]
    public string UnitName
    {
      get
      {
        return this.unitNameField;
      }
      set
      {
        this.unitNameField = value;
      }
    }

    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool UnitNameSpecified
    {
      get
      {
        return this.unitNameFieldSpecified;
      }
      set
      {
        this.unitNameFieldSpecified = value;
      }
    }
  }
}

/*
 * Holds the settings of one raster signal output and converts them to and from XML. ToXmlElement
 * writes a Signal element tagged with the given instance number, with enums as integers and the
 * offset as invariant four-decimal attributes. FromXmlElement reads the child elements back by
 * name in any order, passing each text to the inherited ValidateSetting with the element name, the
 * current value and the error list. The constructor applies SetDefaults first, so elements missing
 * from the XML leave the defaults in place.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Mivatix.Common
{
  public class RasterSignalSettings : SettingsErrorHandler
  {
    public RasterReference Reference { get; set; }
    public PointF Offset { get; set; }
    public SignalOutType Type { get; set; }
    public int Duration { get; set; }
    public int Delay { get; set; }

    public RasterSignalSettings()
    {
      SetDefaults();
    }

    public XmlElement ToXmlElement(XmlDocument doc, byte instance)
    {
      var result = doc.CreateElement("Signal");
      // FromXmlElement does not read this ID back.
      result.SetAttribute("ID", instance.ToString());

      var subNode = doc.CreateElement("Reference");
      subNode.InnerText = ((int)Reference).ToString("D");
      result.AppendChild(subNode);

      subNode = doc.CreateElement("Type");
      subNode.InnerText = ((int)Type).ToString("D");
      result.AppendChild(subNode);

      subNode = doc.CreateElement("Duration");
      subNode.InnerText = Duration.ToString();
      result.AppendChild(subNode);

      subNode = doc.CreateElement("Delay");
      subNode.InnerText = Delay.ToString();
      result.AppendChild(subNode);

      subNode = doc.CreateElement("Offset");
      // The invariant culture keeps a point as the decimal separator whatever the system locale;
      // an X of 1.23456 is written as 1.2346.
      subNode.SetAttribute("X", Offset.X.ToString("F4", CultureInfo.InvariantCulture));
      subNode.SetAttribute("Y", Offset.Y.ToString("F4", CultureInfo.InvariantCulture));
      result.AppendChild(subNode);

      return result;
    }


    public void FromXmlElement(XmlElement node, List<SettingsError> errors)
    {
      for (int i = 0; i < node.ChildNodes.Count; i++)
      {
        // Only element children are read, so comments and text nodes are skipped. Unknown names
        // fall through the switch and are ignored, and a repeated element overwrites the earlier
        // one.
        if (node.ChildNodes[i].GetType() == typeof(XmlElement))
        {
          var subElement = (XmlElement)node.ChildNodes[i];
          string name = subElement.Name;
          string value = subElement.InnerText;

          switch (name)
          {
            case "Reference": Reference = (RasterReference)ValidateSetting(this, value, name, Reference, errors); break;
            case "Type": Type = (SignalOutType)ValidateSetting(this, value, name, Type, errors); break;
            case "Duration": Duration = (int)ValidateSetting(this, value, name, Duration, errors); break;
            case "Delay": Delay = (int)ValidateSetting(this, value, name, Delay, errors); break;
            case "Offset":
              {
                // A missing or empty X or Y attribute gives 0 for that coordinate, not the
                // previous offset.
                float x = 0;
                float y = 0;

                value = subElement.GetAttribute("X");
                if (!string.IsNullOrEmpty(value))
                  x = (float)ValidateSetting(this, value, name, Offset.X, errors);

                value = subElement.GetAttribute("Y");
                if (!string.IsNullOrEmpty(value))
                  y = (float)ValidateSetting(this, value, name, Offset.Y, errors);

                this.Offset = new PointF(x, y);
              }
              break;
          }
        }
      }
    }

    public void SetDefaults()
    {
      Reference = RasterReference.MainGPS;
      Type = SignalOutType.NONE;
      Duration = 200;
      Delay = 0;
      Offset = new PointF();
    }
  }
}

/*
 * Holds the SCM link options (port, baud rate, message selection and logging flag) and maps them
 * to an "SCM" element. The active flag is always written as an attribute, but the other values are
 * written only while it is true. On reading, processing stops after the flag when it is false, so
 * an inactive element leaves the other values as the object already had them.
 */
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
  public class SCMSettings : SettingsErrorHandler
  {
    public bool IsActive { get; set; }
    public string Port { get; set; }
    public int Baudrate { get; set; }
    public int Messages { get; set; }
    public bool DiagnosticLogging { get; set; }

    public SCMSettings()
    {
      SetDefaults();
    }

    public XmlElement ToXmlElement(XmlDocument doc)
    {
      var result = doc.CreateElement("SCM");
      result.SetAttribute("active", IsActive.ToString());

      if (IsActive)
      {
        var subNode = doc.CreateElement("port");
        subNode.InnerText = Port;
        result.AppendChild(subNode);

        subNode = doc.CreateElement("baudrate");
        subNode.InnerText = Baudrate.ToString();
        result.AppendChild(subNode);

        subNode = doc.CreateElement("messages");
        subNode.InnerText = Messages.ToString();
        result.AppendChild(subNode);

        subNode = doc.CreateElement("logging");
        subNode.InnerText = DiagnosticLogging.ToString();
        result.AppendChild(subNode);
      }

      return result;
    }


    public void FromXmlElement(XmlElement node, List<SettingsError> errors)
    {
      if (node.HasAttributes)
      {
        // Only the first attribute is examined, and only if it is named exactly "active".
        if (node.Attributes[0].Name == "active")
        {
          IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value, node.Attributes[0].Name, IsActive, errors);
        }
      }

      if (!IsActive)
        return;

      for (int i = 0; i < node.ChildNodes.Count; i++)
      {
        if (node.ChildNodes[i].GetType() != typeof(XmlElement))
          continue;
        var subElement = (XmlElement)node.ChildNodes[i];
        // Child names are matched exactly as written, without lower-casing, so "Port" would be
        // ignored.
        string name = subElement.Name;
        string value = subElement.InnerText;

        switch (name)
        {
          case "port": Port = (string)ValidateSetting(this, value, name, Port, errors); break;
          case "baudrate": Baudrate = (int)ValidateSetting(this, value, name, Baudrate, errors); break;
          case "messages": Messages = (int)ValidateSetting(this, value, name, Messages, errors); break;
          case "logging": DiagnosticLogging = (bool)ValidateSetting(this, value, name, DiagnosticLogging, errors); break;
        }
      }
    }

    public void SetDefaults()
    {
      // Inactive on COM1 at 9600 baud. These are also the values a fresh object keeps when it
      // loads an inactive element.
      IsActive = false;
      Port = "COM1";
      Baudrate = 9600;
      Messages = 0;
      DiagnosticLogging = false;
    }
  }
}

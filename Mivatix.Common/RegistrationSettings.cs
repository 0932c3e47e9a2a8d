/*
 * Holds the registration settings and converts them to and from a registration element. The active
 * flag is stored as an attribute. The variable inputs and the counter and depth flags are written
 * as children only when it is true. FromXmlElement stops after the flag when it is false, so an
 * inactive element leaves the other properties as they were. Each value goes through the inherited
 * ValidateSetting with its element name and the error list.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
  public class RegistrationSettings : SettingsErrorHandler
  {
    public bool IsActive { get; set; }

    public VariableInputField Var1 { get; set; }
    public VariableInputField Var2 { get; set; }

    public bool LinkWithCounter { get; set; }
    public bool CounterIsSerial { get; set; }
    public bool HasDepthControl { get; set; }


    public RegistrationSettings()
    {
      SetDefaults();
    }

    public XmlElement ToXmlElement(XmlDocument doc)
    {
      var result = doc.CreateElement("registration");
      result.SetAttribute("active", IsActive.ToString());

      if (IsActive)
      {
        var subNode = doc.CreateElement("var_inputs");
        subNode.SetAttribute("A", ((int)Var1).ToString("D"));
        subNode.SetAttribute("B", ((int)Var2).ToString("D"));
        result.AppendChild(subNode);

        subNode = doc.CreateElement("has_counter");
        subNode.InnerText = LinkWithCounter.ToString();
        result.AppendChild(subNode);

        subNode = doc.CreateElement("counter_is_serial");
        subNode.InnerText = CounterIsSerial.ToString();
        result.AppendChild(subNode);

        subNode = doc.CreateElement("depth_control");
        subNode.InnerText = HasDepthControl.ToString();
        result.AppendChild(subNode);
      }

      return result;
    }


    public void FromXmlElement(XmlElement node, List<SettingsError> errors)
    {
      if (node.HasAttributes)
      {
        // Only the first attribute is checked, and only if it is named active. Otherwise IsActive
        // keeps its current value, which is true after construction, and the children are read.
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
        string name = subElement.Name;
        string value = subElement.InnerText;

        switch (name)
        {
          case "var_inputs":
            // Both attributes are checked under the element name var_inputs; a missing attribute
            // reaches ValidateSetting as an empty string, because that is what GetAttribute
            // returns.
            Var1 = (VariableInputField)ValidateSetting(this, subElement.GetAttribute("A"), name, Var1, errors);
            Var2 = (VariableInputField)ValidateSetting(this, subElement.GetAttribute("B"), name, Var2, errors);
            break;
          // Either element name sets LinkWithCounter; if both appear, the later one wins.
          case "pink_planter":
          case "has_counter": LinkWithCounter = (bool)ValidateSetting(this, value, name, LinkWithCounter, errors); break;
          case "counter_is_serial": CounterIsSerial = (bool)ValidateSetting(this, value, name, CounterIsSerial, errors); break;
          case "depth_control": HasDepthControl = (bool)ValidateSetting(this, value, name, HasDepthControl, errors); break;
        }
      }
    }


    public void SetDefaults()
    {
      IsActive = true;

      LinkWithCounter = false;
      CounterIsSerial = true;
      HasDepthControl = false;

      Var1 = VariableInputField.None;
      Var2 = VariableInputField.None;
    }
  }
}

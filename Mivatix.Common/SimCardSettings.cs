/*
 * Keeps SIM card options (PIN, country, provider name, and APN with its login and password) and
 * maps them to a "sim" element with an index attribute. Provider data is nested under a "provider"
 * element, and the login and password are stored as attributes A and B of the "apn" element.
 * Reading looks up each value by relative XPath, so the order of the children does not matter, and
 * a missing element leaves its value unchanged.
 */
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
  public class SimCardSettings : SettingsErrorHandler
  {
    public string PinCode { get; set; }

    public bool UserDefinedApn { get; set; }
    public CountryCode Country { get; set; }
    public string MobileProvider { get; set; }
    public string APN { get; set; }
    public string Login { get; set; }
    public string Password { get; set; }

    public SimCardSettings()
    {
      SetDefaults();
    }

    public XmlElement ToXmlElement(XmlDocument doc, byte instance)
    {
      var result = doc.CreateElement("sim");
      // The instance index is written but FromXmlElement never reads it.
      result.SetAttribute("index", instance.ToString());

      var subNode = doc.CreateElement("pin");
      subNode.InnerText = PinCode;
      result.AppendChild(subNode);

      subNode = doc.CreateElement("provider");
      var sNode = doc.CreateElement("country");
      // Country is stored as its integer value.
      sNode.InnerText = ((int)Country).ToString("D");
      subNode.AppendChild(sNode);
      sNode = doc.CreateElement("name");
      sNode.InnerText = MobileProvider;
      subNode.AppendChild(sNode);
      sNode = doc.CreateElement("apn");
      sNode.SetAttribute("A", Login);
      sNode.SetAttribute("B", Password);
      sNode.InnerText = APN;
      subNode.AppendChild(sNode);
      result.AppendChild(subNode);

      return result;
    }

    public void FromXmlElement(XmlElement node, List<SettingsError> errors)
    {
      // SelectSingleNode returns null when the path is absent, and casting null to XmlElement is
      // allowed, so these null checks alone decide whether a value is touched.
      XmlElement subElement = (XmlElement)node.SelectSingleNode("pin");
      if (subElement != null)
        PinCode = (string)ValidateSetting(this, subElement.InnerText, subElement.Name, PinCode, errors);

      subElement = (XmlElement)node.SelectSingleNode("provider/country");
      if (subElement != null)
        Country = (CountryCode)ValidateSetting(this, subElement.InnerText, subElement.Name, Country, errors);

      subElement = (XmlElement)node.SelectSingleNode("provider/name");
      if (subElement != null)
        MobileProvider = (string)ValidateSetting(this, subElement.InnerText, subElement.Name, MobileProvider, errors);

      subElement = (XmlElement)node.SelectSingleNode("provider/apn");
      if (subElement != null)
      {
        APN = (string)ValidateSetting(this, subElement.InnerText, subElement.Name, APN, errors);
        // Login and password are read only when the apn element exists. They are passed under the
        // names "login" and "password" rather than A and B.
        Login = (string)ValidateSetting(this, subElement.GetAttribute("A"), "login", Login, errors);
        Password = (string)ValidateSetting(this, subElement.GetAttribute("B"), "password", Password, errors);
      }
    }

    public void SetDefaults()
    {
      // Resets to PIN "0000", no country and empty provider and APN details. UserDefinedApn is
      // reset here but is not part of the XML.
      PinCode = "0000";
      UserDefinedApn = false;
      Country = CountryCode.UNDEFINED;
      MobileProvider = "";
      APN = "";
      Login = "";
      Password = "";
    }
  }
}

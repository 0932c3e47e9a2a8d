/*
 * Holds one user's display, guidance and session preferences and moves them to and from a "user"
 * XML element with one child element per setting. The constructor creates the nested
 * CoverageSettings and fills in defaults; FromXmlElement then overwrites only the elements
 * present, passing each through the inherited ValidateSetting with the current value and a shared
 * errors list. ToXmlElement writes enums as their int values, booleans as True or False and
 * distances with four decimals in the invariant culture, and nests the coverage element last.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Mivatix.Common
{
    public class UserSettings : SettingsErrorHandler
    {
        #region Properties
        public string Name { get; set; }
        public Language Language { get; set; }
        public KeyboardAlphabet Alphabet { get; set; }
        public bool Nightview { get; set; }
        public bool HideHUD { get; set; }
        public SortMethod FieldSorting { get; set; }
        public SortMethod OperationSorting { get; set; }
        public SortMethod MapSorting { get; set; }
        public int ElevationMask { get; set; }
        public float HeadlandDistance { get; set; }
        public float PoiWarningDistance { get; set; }
        public bool PoiBeep { get; set; }
        public float ContourAntennaOffset { get; set; }
        public CountryCode Country { get; set; }
        public InterfaceTheme Theme { get; set; }
        public int Zoom2D { get; set; }
        public int Zoom3D { get; set; }
        public bool Topview { get; set; }
        public bool ImperialSystem { get; set; }
        public int UtcOffset { get; set; }
        /// <summary>
        /// A null here makes SetDefaults and ToXmlElement throw, and FromXmlElement too once a
        /// coverage element appears, since all three call into it.
        /// </summary>
        public CoverageSettings Coverage { get; set; }
        public float UserShift { get; set; }
        public float MinimumReflineLength { get; set; }
        public int LightBarScale { get; set; }
        public bool BasicOpMode { get; set; }
        public bool DisablePointReductionInLineRecorder { get; set; }
        public bool ActivateSteeringInReverse { get; set; }
        public bool AutoRestoreOperation { get; set; }
        /// <summary>
        /// Written to XML only together with a nonzero LastOperationId; see ToXmlElement.
        /// </summary>
        public string LastField { get; set; }
        public int LastOperationId { get; set; }
        public byte Brightness { get; set; }
        public byte Volume { get; set; }
        #endregion

        #region Constructors
        public UserSettings()
        {
            // Coverage must exist before SetDefaults runs, because SetDefaults calls
            // Coverage.SetDefaults; swapping these two lines would throw a NullReferenceException.
            Coverage = new CoverageSettings();
            SetDefaults();
        }
        #endregion

        #region XmlSerialization
        /// <summary>
        /// Resets most settings. Country, Alphabet, MapSorting and LastOperationId are not assigned
        /// here, so on a fresh instance they hold the zero value of their type (Country is
        /// CountryCode.UNDEFINED), and on a reused instance they keep their earlier values.
        /// </summary>
        public void SetDefaults()
        {
            Name = "OBRORIX";
            Language = Language.NL;
            Nightview = true;
            HideHUD = false;
            FieldSorting = SortMethod.Distance;
            OperationSorting = SortMethod.CreationDate;
            ElevationMask = 10;
            HeadlandDistance = 6.0f;
            PoiWarningDistance = 25.0f;
            PoiBeep = true;
            ContourAntennaOffset = 0.0f;
            BasicOpMode = false;
            AutoRestoreOperation = false;
            DisablePointReductionInLineRecorder = false;
            ActivateSteeringInReverse = true;
            // LastField starts empty rather than null, so the IsNullOrEmpty check in ToXmlElement
            // skips last_field until both a field and an id are set.
            LastField = "";
            LightBarScale = 10;
            MinimumReflineLength = 20.0f;
            Theme = InterfaceTheme.Raven;
            UserShift = 1.5f;
            Zoom3D = 20;
            Zoom2D = 30;
            Topview = false;
            ImperialSystem = false;
            Brightness = 100;
            UtcOffset = 1;
            Volume = 80;
            // The nested coverage defaults are reset along with this object's own values.
            Coverage.SetDefaults();           
        }
        /// <summary>
        /// Builds a new user element from the given document without attaching it, so the caller
        /// has to append it. The element order here differs from the switch in FromXmlElement,
        /// which does not depend on order.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement userElement = doc.CreateElement("user");

            XmlElement n;
            
            // Name goes in as text, and the XML writer escapes characters such as < and &.
            n = doc.CreateElement("name");
            n.InnerText = Name;
            userElement.AppendChild(n);

            n = doc.CreateElement("language");
            // Enums are written as their underlying int, e.g. Country NL becomes "31", which
            // FromXmlElement reads back through ValidateSetting.
            n.InnerText = ((int)Language).ToString();
            userElement.AppendChild(n);
            
            n = doc.CreateElement("country");
            n.InnerText = ((int)Country).ToString();
            userElement.AppendChild(n);
                        
            n = doc.CreateElement("keyboard");
            n.InnerText = ((int)Alphabet).ToString();
            userElement.AppendChild(n);
            
            n = doc.CreateElement("nightview");
            // bool.ToString gives "True" or "False", capitalized.
            n.InnerText = Nightview.ToString();
            userElement.AppendChild(n);
            
            n = doc.CreateElement("field_sorting");
            // The "D" format gives plain decimal digits, the same result as ToString() for these
            // ints.
            n.InnerText = ((int)FieldSorting).ToString("D");
            userElement.AppendChild(n);
            
            n = doc.CreateElement("operation_sorting");
            n.InnerText = ((int)OperationSorting).ToString("D");
            userElement.AppendChild(n);
            
            n = doc.CreateElement("map_sorting");
            n.InnerText = ((int)MapSorting).ToString("D");
            userElement.AppendChild(n);
            
            n = doc.CreateElement("elevation_mask");
            // Integers are written with plain ToString(), with no explicit culture, unlike the
            // floats below.
            n.InnerText = ElevationMask.ToString();
            userElement.AppendChild(n);
            
            n = doc.CreateElement("utc_offset");
            n.InnerText = UtcOffset.ToString();
            userElement.AppendChild(n);
                       
            n = doc.CreateElement("poi_warning");
            // Distances use four decimals with a dot in every locale, e.g. 25 becomes "25.0000".
            n.InnerText = PoiWarningDistance.ToString("F4", CultureInfo.InvariantCulture);
            // The beep flag travels as attribute "a" on the same element, so one element holds
            // both the distance and the flag.
            n.SetAttribute("a", PoiBeep.ToString());
            userElement.AppendChild(n);
            
            n = doc.CreateElement("headland_distance");
            n.InnerText = HeadlandDistance.ToString("F4", CultureInfo.InvariantCulture);
            userElement.AppendChild(n);

            n = doc.CreateElement("min_refline_length");
            n.InnerText = MinimumReflineLength.ToString("F4", CultureInfo.InvariantCulture);
            userElement.AppendChild(n);

            n = doc.CreateElement("contour_offset");
            n.InnerText = ContourAntennaOffset.ToString("F4", CultureInfo.InvariantCulture);
            userElement.AppendChild(n);

            n = doc.CreateElement("user_shift");
            n.InnerText = UserShift.ToString("F4", CultureInfo.InvariantCulture);
            userElement.AppendChild(n);

            n = doc.CreateElement("lightbar_scale");
            n.InnerText = LightBarScale.ToString();
            userElement.AppendChild(n);

            n = doc.CreateElement("theme");
            n.InnerText = ((int)Theme).ToString("D");
            userElement.AppendChild(n);

            // Basic operation mode            
            n = doc.CreateElement("basic_opmode");
            n.InnerText = BasicOpMode.ToString();
            userElement.AppendChild(n);                       

            n = doc.CreateElement("auto_restore_operation");
            n.InnerText = AutoRestoreOperation.ToString();
            userElement.AppendChild(n);

            n = doc.CreateElement("disable_point_reduction");
            n.InnerText = DisablePointReductionInLineRecorder.ToString();
            userElement.AppendChild(n);

            n = doc.CreateElement("activate_steering_in_reverse");
            n.InnerText = ActivateSteeringInReverse.ToString();
            userElement.AppendChild(n);

            n = doc.CreateElement("imperial_system");
            n.InnerText = ImperialSystem.ToString();
            userElement.AppendChild(n);

            n = doc.CreateElement("hide_hud");
            n.InnerText = HideHUD.ToString();
            userElement.AppendChild(n);

            n = doc.CreateElement("brightness");
            n.InnerText = Brightness.ToString();
            userElement.AppendChild(n);

            n = doc.CreateElement("volume");
            n.InnerText = Volume.ToString();
            userElement.AppendChild(n);

            // Zoom has no text; attributes a, b and c hold Topview, Zoom3D and Zoom2D and are read
            // back by the "zoom" case.
            n = doc.CreateElement("zoom");
            n.SetAttribute("a", Topview.ToString());
            n.SetAttribute("b", Zoom3D.ToString());
            n.SetAttribute("c", Zoom2D.ToString());            
            userElement.AppendChild(n);

            // last_field is written only when both parts are set: a field "X" with LastOperationId
            // 0 is dropped entirely, so on the next load LastField keeps whatever value it already
            // had.
            if (!String.IsNullOrEmpty(LastField) && LastOperationId != 0)
            {
                n = doc.CreateElement("last_field");
                n.SetAttribute("id", LastOperationId.ToString());
                n.InnerText = LastField;
                userElement.AppendChild(n);
            }

            // Coverage
            userElement.AppendChild(Coverage.ToXmlElement(doc));

            return userElement;
        }
        /// <summary>
        /// Walks direct children only, skipping anything that is not exactly an XmlElement, such as
        /// text, whitespace or comment nodes. Names are lowercased, so matching ignores case;
        /// unknown names are ignored and absent settings keep their current values. Each value is
        /// handed to ValidateSetting with the current value and the shared errors list, and the
        /// result is cast back to the property's type.
        /// </summary>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // GetType compares exact types, so only plain XmlElement nodes pass, and the cast
                // on the next line relies on this check.
                if (node.ChildNodes[i].GetType() != typeof(XmlElement)) continue;
                XmlElement n = (XmlElement)node.ChildNodes[i];
                string name = n.Name.ToLower();
                // The InnerText of an element that carries only attributes, such as zoom, is
                // empty; those cases read attributes instead.
                string val = n.InnerText;
                switch (name)
                {
                    case "name":
                        Name = (String)ValidateSetting(this, val, name, Name, errors);
                        break;
                    case "language":
                        // This cast unboxes, so it succeeds only if ValidateSetting returns a
                        // boxed Language or its underlying integer type; anything else throws
                        // InvalidCastException.
                        Language = (Language)ValidateSetting(this, val, name, Language, errors);
                        break;
                    case "country":
                        Country = (CountryCode)ValidateSetting(this, val, name, Country, errors);
                        break;
                    case "keyboard":
                        Alphabet = (KeyboardAlphabet)ValidateSetting(this, val, name, Alphabet, errors);
                        break;
                    case "nightview":
                        Nightview = (Boolean)ValidateSetting(this, val, name, Nightview, errors);
                        break;
                    case "hide_hud":
                        HideHUD = (Boolean)ValidateSetting(this, val, name, HideHUD, errors);
                        break;
                    case "field_sorting":
                        FieldSorting = (SortMethod)ValidateSetting(this, val, name, FieldSorting, errors);
                        break;
                    case "operation_sorting":
                        OperationSorting = (SortMethod)ValidateSetting(this, val, name, OperationSorting, errors);
                        break;
                    case "map_sorting":
                        MapSorting = (SortMethod)ValidateSetting(this, val, name, MapSorting, errors);
                        break;
                    case "elevation_mask":
                        ElevationMask = (int)ValidateSetting(this, val, name, ElevationMask, errors);
                        break;
                    case "utc_offset":
                        UtcOffset = (int)ValidateSetting(this, val, name, UtcOffset, errors);
                        break;
                    case "poi_warning":
                        PoiWarningDistance = (float)ValidateSetting(this, val, name, PoiWarningDistance, errors);
                        // val is reused for the attribute; GetAttribute returns an empty string
                        // when the attribute is absent, so a missing "a" leaves PoiBeep unchanged.
                        val = n.GetAttribute("a");
                        if (!String.IsNullOrEmpty(val))
                        {
                            // The setting name passed is still poi_warning, so a bad beep flag is
                            // reported under the same name as the distance.
                            PoiBeep = (Boolean)ValidateSetting(this, val, name, PoiBeep, errors);
                        }
                        break;
                    case "headland_distance":
                        HeadlandDistance = (float)ValidateSetting(this, val, name, HeadlandDistance, errors);
                        break;
                    case "min_refline_length":
                        MinimumReflineLength = (float)ValidateSetting(this, val, name, MinimumReflineLength, errors);
                        break;
                    case "contour_offset":
                        ContourAntennaOffset = (float)ValidateSetting(this, val, name, ContourAntennaOffset, errors);
                        break;
                    case "user_shift":
                        UserShift = (float)ValidateSetting(this, val, name, UserShift, errors);
                        break;
                    case "lightbar_scale":
                        LightBarScale = (int)ValidateSetting(this, val, name, LightBarScale, errors);
                        break;
                    case "basic_opmode":
                        BasicOpMode = (bool)ValidateSetting(this, val, name, BasicOpMode, errors);
                        break;
                    case "brightness":
                        // Brightness and Volume are bytes, so this cast needs a boxed byte back
                        // from ValidateSetting.
                        Brightness = (byte)ValidateSetting(this, val, name, Brightness, errors);
                        break;
                    case "volume":
                        Volume = (byte)ValidateSetting(this, val, name, Volume, errors);
                        break;
                    case "theme":
                        Theme = (InterfaceTheme)ValidateSetting(this, val, name, Theme, errors);
                        break;
                    case "auto_restore_operation":
                        AutoRestoreOperation = (bool)ValidateSetting(this, val, name, AutoRestoreOperation, errors);
                        break;
                    case "disable_point_reduction":
                        DisablePointReductionInLineRecorder = (bool)ValidateSetting(this, val, name, DisablePointReductionInLineRecorder, errors);
                        break;
                    case "activate_steering_in_reverse":
                        ActivateSteeringInReverse = (bool)ValidateSetting(this, val, name, ActivateSteeringInReverse, errors);
                        break;
                    case "imperial_system":
                        ImperialSystem = (bool)ValidateSetting(this, val, name, ImperialSystem, errors);
                        break;
                    // LastField is taken from the text whether or not an id attribute exists;
                    // without an id, LastOperationId keeps its current value.
                    case "last_field":
                        LastField = (String)ValidateSetting(this, val, name, LastField, errors);
                        val = n.GetAttribute("id");
                        if (!String.IsNullOrEmpty(val))
                        {
                            LastOperationId = (int)ValidateSetting(this, val, name, LastOperationId, errors);
                        }
                        break;
                    // Each of the three attributes is optional and read on its own, so a zoom
                    // element with only b updates Zoom3D and leaves Topview and Zoom2D as they
                    // were.
                    case "zoom":
                        val = n.GetAttribute("a");
                        if (!String.IsNullOrEmpty(val))
                        {
                            Topview = (Boolean)ValidateSetting(this, val, name, Topview, errors);
                        }

                        val = n.GetAttribute("b");
                        if (!String.IsNullOrEmpty(val))
                        {
                            Zoom3D = (int)ValidateSetting(this, val, name, Zoom3D, errors);
                        }

                        val = n.GetAttribute("c");
                        if (!String.IsNullOrEmpty(val))
                        {
                            Zoom2D = (int)ValidateSetting(this, val, name, Zoom2D, errors);
                        }
                        break;
                    // The coverage child is handed whole to CoverageSettings.FromXmlElement, which
                    // receives the same errors list.
                    case "coverage":
                        Coverage.FromXmlElement(n, errors);
                        break;
                }
            }            
        }
        #endregion
    }
}

/*
 * Converts a machine's configuration to and from XML elements and resets it to defaults.
 * MachineSettings owns one object per subsystem: its ToXmlElement builds a "machine" element from
 * each sub-object's own element, and its FromXmlElement walks the children of such an element and
 * hands each one, by lower-cased name, to the matching sub-object. The Isobus group keeps its
 * controllers as nested structs held in fields, and the line acquisition and look-ahead groups
 * follow the same write/read/reset pattern. Loading only overwrites values whose elements are
 * present, so every constructor calls SetDefaults first and anything missing from the XML keeps
 * its default. Values checked through ValidateSetting report into the caller's error list, while
 * the nested structs parse text directly and let parse exceptions escape.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    // This file specifies (global) settings and hardware-specific settings that can be specified from either the UI, or from profiles.
    #region Global Settings

    public class IsobusSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Steering controller options, saved as an "scu" element with one child per property.
        /// Being a struct, it is copied on assignment, so loading only sticks when FromXmlElement
        /// is called on the stored field itself.
        /// </summary>
        public struct SteerCtrlSettings
        {
            public IbsStuHardwareType Type { get; set; }
            public bool SendImplementTrackingState { get; set; }
            public bool MonitorActuatorPower { get; set; }

            /// <summary>
            /// Children are written in a fixed order. Booleans come out as bool.ToString gives
            /// them, "True" or "False", which bool.Parse in FromXmlElement accepts back without
            /// regard to case.
            /// </summary>
            public XmlElement ToXmlElement(XmlDocument doc)
            {
                XmlElement root = doc.CreateElement("scu");

                XmlElement newElement = doc.CreateElement("type");
                newElement.InnerText = ((int)Type).ToString("D");
                root.AppendChild(newElement);
                newElement = doc.CreateElement("transmit_tracking_state");
                newElement.InnerText = SendImplementTrackingState.ToString();
                root.AppendChild(newElement);
                newElement = doc.CreateElement("monitor_act_pwr");
                newElement.InnerText = MonitorActuatorPower.ToString();
                root.AppendChild(newElement);

                return root;
            }

            /// <summary>
            /// Only direct children are read, and their names are matched case-sensitively. Unknown
            /// names, comments and text nodes fall through the switch. A property with no matching
            /// child keeps its previous value. A malformed value throws FormatException out of the
            /// method, and the children read before it stay applied.
            /// </summary>
            public void FromXmlElement(XmlNode node)
            {
                // Don't start the search for elements at node, go deeper.
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode childNode = node.ChildNodes[i];

                    switch (childNode.Name)
                    {
                        case "type":
                            // Type is stored as its integer value, and the cast back is unchecked,
                            // so an integer with no matching enum member still loads without
                            // error.
                            Type = (IbsStuHardwareType)int.Parse(childNode.InnerText);
                            break;

                        case "transmit_tracking_state":
                            SendImplementTrackingState = bool.Parse(childNode.InnerText);
                            break;

                        case "monitor_act_pwr":
                            MonitorActuatorPower = bool.Parse(childNode.InnerText);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Section control options, saved as a "section_control" element. The two switching delays
        /// are stored as attributes A and B of a "delays" child rather than as elements of their
        /// own.
        /// </summary>
        public struct SectionCtrlSettings
        {
            public int Overlap { get; set; }
            public float TEnable { get; set; }
            public float TDisable { get; set; }
            public float FrontOverlap { get; set; }
            public bool ExcludeHeadlands { get; set; }
            public int BoundaryOverlap { get; set; }
            public float BoundaryFrontOverlap { get; set; }
            public IbsSectionControllerType Type { get; set; }
            public bool ForceSectionsOn { get; set; }
            public bool UseImplementAntenna { get; set; }
            public bool PeriodicSafe { get; set; }

            public XmlElement ToXmlElement(XmlDocument doc)
            {
                XmlElement root = doc.CreateElement("section_control");

                XmlElement newElement = doc.CreateElement("type");
                newElement.InnerText = ((int)Type).ToString("D");
                root.AppendChild(newElement);
                newElement = doc.CreateElement("overlap");
                newElement.InnerText = Overlap.ToString();
                root.AppendChild(newElement);
                newElement = doc.CreateElement("front_overlap");
                // The fractional overlaps are written with four decimals in the invariant culture,
                // so the text parses the same on any locale. For example, 1.5 becomes "1.5000".
                newElement.InnerText = FrontOverlap.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
                root.AppendChild(newElement);
                newElement = doc.CreateElement("boundary_overlap");
                newElement.InnerText = BoundaryOverlap.ToString();
                root.AppendChild(newElement);
                newElement = doc.CreateElement("boundary_front_overlap");
                newElement.InnerText = BoundaryFrontOverlap.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
                root.AppendChild(newElement);

                // The delays keep only one decimal. A TEnable of 1.26 is written as "1.3" and
                // reads back as 1.3, so any finer value does not survive a save and load.
                newElement = doc.CreateElement("delays");
                newElement.SetAttribute("A", TEnable.ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
                newElement.SetAttribute("B", TDisable.ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
                root.AppendChild(newElement);

                newElement = doc.CreateElement("exclude_headlands");
                newElement.InnerText = ExcludeHeadlands.ToString();
                root.AppendChild(newElement);
                newElement = doc.CreateElement("force_sections_on");
                newElement.InnerText = ForceSectionsOn.ToString();
                root.AppendChild(newElement);
                newElement = doc.CreateElement("use_implement_gps");
                newElement.InnerText = UseImplementAntenna.ToString();
                root.AppendChild(newElement);

                newElement = doc.CreateElement("periodic_safe");
                newElement.InnerText = PeriodicSafe.ToString();
                root.AppendChild(newElement);

                return root;
            }

            /// <summary>
            /// Follows the same scheme as the steering reader: direct children only, case-sensitive
            /// names, and absent entries left untouched.
            /// </summary>
            public void FromXmlElement(XmlNode node)
            {
                // Don't start the search for elements at node, go deeper.
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode childNode = node.ChildNodes[i];

                    switch (childNode.Name)
                    {
                        case "type":
                            Type = (IbsSectionControllerType)int.Parse(childNode.InnerText);
                            break;
                        case "overlap":
                            Overlap = int.Parse(childNode.InnerText);
                            break;
                        case "front_overlap":
                            FrontOverlap = float.Parse(childNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "boundary_overlap":
                            BoundaryOverlap = int.Parse(childNode.InnerText);
                            break;
                        case "boundary_front_overlap":
                            BoundaryFrontOverlap = float.Parse(childNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "exclude_headlands":
                            ExcludeHeadlands = bool.Parse(childNode.InnerText);
                            break;
                        // The delays are attributes, so this scans the attribute list. A sets
                        // TEnable and B sets TDisable. A missing attribute leaves its delay
                        // unchanged, and a non-numeric value throws FormatException.
                        case "delays":
                            for (int j = 0; j < childNode.Attributes.Count; j++)
                            {
                                if (childNode.Attributes[j].Name.Equals("A"))
                                    TEnable = float.Parse(childNode.Attributes[j].Value, System.Globalization.CultureInfo.InvariantCulture);

                                if (childNode.Attributes[j].Name.Equals("B"))
                                    TDisable = float.Parse(childNode.Attributes[j].Value, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            break;
                        case "force_sections_on":
                            ForceSectionsOn = bool.Parse(childNode.InnerText);
                            break;
                        case "use_implement_gps":
                            UseImplementAntenna = bool.Parse(childNode.InnerText);
                            break;
                        case "periodic_safe":
                            PeriodicSafe = bool.Parse(childNode.InnerText);
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Machine controller options, saved as an "mcu" element with the controller type as an
        /// integer and the reverse detection flag as "True" or "False".
        /// </summary>
        public struct MachineCtrlSettings
        {
            public bool MechanicalReverseDetection { get; set; }
            public IbsMachineControllerType Type { get; set; }

            public XmlElement ToXmlElement(XmlDocument doc)
            {
                XmlElement root = doc.CreateElement("mcu");

                XmlElement newElement = doc.CreateElement("type");
                newElement.InnerText = ((int)Type).ToString("D");
                root.AppendChild(newElement);
                newElement = doc.CreateElement("reverse_detection");
                newElement.InnerText = MechanicalReverseDetection.ToString();
                root.AppendChild(newElement);

                return root;
            }

            public void FromXmlElement(XmlNode node)
            {
                // Don't start the search for elements at node, go deeper.
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode childNode = node.ChildNodes[i];

                    switch (childNode.Name)
                    {
                        case "type":
                            Type = (IbsMachineControllerType)int.Parse(childNode.InnerText);
                            break;

                        case "reverse_detection":
                            MechanicalReverseDetection = bool.Parse(childNode.InnerText);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Lfi options. The Active flag goes on the "lfi" element itself as an "active" attribute.
        /// The other values are child elements, with the floats written to two decimals in the
        /// invariant culture.
        /// </summary>
        public struct LfiSettings
        {
            public bool Active { get; set; }
            public byte NumberOfElements { get; set; }
            public float ElementWidth { get; set; }
            public float ElementFlow { get; set; }
            public float DesiredRating { get; set; }

            public XmlElement ToXmlElement(XmlDocument doc)
            {
                XmlElement root = doc.CreateElement("lfi");
                root.SetAttribute("active", Active.ToString());
                XmlElement newElement = doc.CreateElement("num_elements");
                newElement.InnerText = NumberOfElements.ToString();
                root.AppendChild(newElement);
                newElement = doc.CreateElement("element_width");
                newElement.InnerText = ElementWidth.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                root.AppendChild(newElement);
                newElement = doc.CreateElement("element_flow");
                newElement.InnerText = ElementFlow.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                root.AppendChild(newElement);
                newElement = doc.CreateElement("rating");
                newElement.InnerText = DesiredRating.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                root.AppendChild(newElement);
                return root;
            }

            public void FromXmlElement(XmlNode node)
            {
                // Active is taken from the first attribute whatever that attribute is named, as
                // long as the element has at least one.
                if (node.Attributes.Count > 0)
                    Active = bool.Parse(node.Attributes[0].InnerText);

                // Don't start the search for elements at node, go deeper.
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode childNode = node.ChildNodes[i];

                    switch (childNode.Name)
                    {
                        case "num_elements":
                            // byte.Parse throws OverflowException for values above 255, such as
                            // "300", and FormatException for text that is not a whole number, such
                            // as "4.0".
                            NumberOfElements = byte.Parse(childNode.InnerText);
                            break;

                        case "element_width":
                            ElementWidth = float.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
                            break;

                        case "element_flow":
                            ElementFlow = float.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
                            break;

                        case "rating":
                            DesiredRating = float.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
                            break;
                    }
                }
            }
        }

        public struct ImuSettings
        {
            public XmlElement ToXmlElement(XmlDocument doc)
            {
                XmlElement root = doc.CreateElement("imu");
                return root;
            }

            public void FromXmlElement(XmlNode node)
            {
            }
        }

        /// <summary>
        /// These are public fields rather than properties. Calling a struct's FromXmlElement
        /// through a field changes the stored struct. Through a property getter the call would
        /// change a returned copy, and the loaded values would be lost.
        /// </summary>
        public SteerCtrlSettings SteerCtrl;
        public SectionCtrlSettings SectionCtrl;
        public MachineCtrlSettings MachineCtrl;
        public ImuSettings Imu;
        public LfiSettings Lfi;

        public bool UseIsoChannel { get; set; }

        public IsobusSettings()
        {
            // Defaults come first, so a later FromXmlElement only has to overwrite what the XML
            // actually contains.
            SetDefaults();
        }

        /// <summary>
        /// Writes use_iso_channel first, followed by the steering, section control, machine
        /// controller and Lfi elements, in that order.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement("isobus");

            XmlElement used = doc.CreateElement("use_iso_channel");
            used.InnerText = UseIsoChannel.ToString();
            root.AppendChild(used);
            
            root.AppendChild(SteerCtrl.ToXmlElement(doc));
            root.AppendChild(SectionCtrl.ToXmlElement(doc));
            root.AppendChild(MachineCtrl.ToXmlElement(doc));
            root.AppendChild(Lfi.ToXmlElement(doc));
            return root;
        }

        /// <summary>
        /// Element names are lower-cased before matching here, so "SCU" and "scu" both load the
        /// steering settings. The structs then match their own children case-sensitively. Only
        /// XmlElement children are considered, so comments and whitespace are skipped.
        /// </summary>
        public void FromXmlElement(XmlNode node, List<SettingsError> errors)
        {
            // Don't start the search for elements at node, go deeper.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {   XmlElement childNode = (XmlElement)node.ChildNodes[i];
                    string name = childNode.Name.ToLower();
                    string innerText = childNode.InnerText;

                    switch (name)
                    {
                        case "use_iso_channel":
                            // ValidateSetting receives the raw text, the element name as written,
                            // the current value and the shared error list. Its result is unboxed
                            // to bool, so it must come back as a boxed bool or the cast throws.
                            UseIsoChannel = (bool)ValidateSetting(this, innerText, childNode.Name, UseIsoChannel, errors);
                            break;

                        case "scu":
                            SteerCtrl.FromXmlElement(childNode);
                            break;

                        case "imu":
                            Imu.FromXmlElement(childNode);
                            break;

                        case "section_control":
                            SectionCtrl.FromXmlElement(childNode);
                            break;

                        case "mcu":
                        // "vehicle_navigation" is read into the machine controller as well, so
                        // either element name loads the same struct. Only "mcu" is ever written.
                        case "vehicle_navigation":
                            MachineCtrl.FromXmlElement(childNode);
                            break;

                        case "lfi":
                            Lfi.FromXmlElement(childNode);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Every struct is replaced by a fresh initializer. Properties not named in an initializer
        /// take their type's default: ExcludeHeadlands, UseImplementAntenna and PeriodicSafe start
        /// as false, and Lfi's DesiredRating starts at 0.
        /// </summary>
        public void SetDefaults()
        {
            UseIsoChannel = false;

            SteerCtrl = new SteerCtrlSettings
            {
                Type = IbsStuHardwareType.SBGuidance,
                SendImplementTrackingState = false,
                MonitorActuatorPower = true
            };


            Imu = new ImuSettings();

            SectionCtrl = new IsobusSettings.SectionCtrlSettings
            {
                Type = IbsSectionControllerType.None,
                Overlap = 100,
                FrontOverlap = 0.0f,
                BoundaryOverlap = 100,
                BoundaryFrontOverlap = 0.0f, 
                TEnable = 0.0f,
                TDisable = 0.0f,
                ForceSectionsOn = false
            };

            MachineCtrl = new MachineCtrlSettings
            {
                Type = IbsMachineControllerType.None,
                MechanicalReverseDetection = false
            };

            Lfi = new LfiSettings
            {
                Active = false,
                NumberOfElements = 4,
                ElementFlow = 1,
                ElementWidth = 0.3f
            };
        }
    }
    #endregion

    #region Guidance-Specific Settings
    /// <summary>
    /// Container for settings specific to line acquisition
    /// </summary>
    public class LineAcquisitionSettings : SettingsErrorHandler
    {
        public int Attenuation { get; set; }

        /// <summary>
        /// Construct container for Xml constructed general settings
        /// </summary>
        public LineAcquisitionSettings()
        {
            // Attenuation starts at 0 and keeps that value if the loaded XML has no attenuation
            // element.
            SetDefaults();
        }

        /// <summary>
        /// Make and return an XmlElement that represents all LineAcquisition settings that get archived/restored to/from XML.
        /// </summary>
        /// <param name="doc">The document that we are going to place the element in</param>
        /// <returns>XmlElement representation of this class</returns>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            // The element holds a single child. Its text is the integer written with the current
            // culture's ToString.
            XmlElement root = doc.CreateElement("line_acquisition");
            XmlElement newElement = doc.CreateElement("attenuation");
            newElement.InnerText = Attenuation.ToString();
            root.AppendChild(newElement);
            return root;
        }

        /// <summary>
        /// Initialize this class based on an XmlElement created from a profile or archived machine file.
        /// </summary>
        /// <param name="node">The XmlElement representing a LineAcquisition</param>
        /// <param name="errors">A list of errors that occurred while deserializing</param>
        public void FromXmlElement(XmlElement node, List<SettingsErrorHandler.SettingsError> errors)
        {
            // Only element children are examined, and their names are lower-cased first. Anything
            // other than attenuation is ignored.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement childNode = (XmlElement)node.ChildNodes[i];

                    string name = childNode.Name.ToLower();
                    string innerText = childNode.InnerText;

                    switch (name)
                    {
                        case "attenuation":
                            // The lower-cased name, not the name as written in the file, is what
                            // ValidateSetting receives. The result must unbox to int.
                            Attenuation = (int)ValidateSetting(this, innerText, name, Attenuation, errors);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Clean slate configuration....
        /// </summary>
        public void SetDefaults()
        {
            Attenuation = 0;
        }
    }

    /// <summary>
    /// Container for Look Ahead settings
    /// </summary>
    public class LookAheadSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Type is saved as its integer value in the "type" attribute.
        /// </summary>
        public LookAheadType Type { get; set; }

        /// <summary>
        /// Look ahead distance in meters, used by fixed distance.
        /// </summary>
        public float Distance { get; set; }
        /// <summary>
        /// Bias has only the attribute form. No child element sets it.
        /// </summary>
        public float Bias { get; set; }

        /// <summary>
        /// Ratio, used by adaptive.
        /// </summary>
        public float Gain { get; set; }

        /// <summary>
        /// Meters, used by adaptive.
        /// </summary>
        public float Max { get; set; }

        /// <summary>
        /// Construct container for Xml constructed LookAhead settings
        /// </summary>
        public LookAheadSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// All five values are written as attributes of one "look_ahead" element, with no children.
        /// The floats get two decimals in the invariant culture, so a Gain of 1.234 is saved as
        /// "1.23".
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement("look_ahead");
            root.SetAttribute("type", ((int)Type).ToString("D"));
            root.SetAttribute("dist", Distance.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            root.SetAttribute("bias", Bias.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            root.SetAttribute("gain", Gain.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            root.SetAttribute("max", Max.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return root;
        }

        /// <summary>
        /// Attributes are applied first, then the child elements fixed_distance, adaptive_gain and
        /// adaptive_max. When both forms appear, the child element is handled last and decides the
        /// value. ToXmlElement only ever produces the attribute form.
        /// </summary>
        public void FromXmlElement(XmlElement node, List<SettingsErrorHandler.SettingsError> errors)
        {
            // Check the attributes first
            for (int i = 0; i < node.Attributes.Count; i++)
            {
                string name = node.Attributes[i].Name.ToLower();
                string innerText = node.Attributes[i].Value;

                switch (name)
                {
                    case "type":
                        Type = (LookAheadType)ValidateSetting(this, innerText, name, Type, errors);
                        break;

                    case "dist":
                        Distance = (float)ValidateSetting(this, innerText, name, Distance, errors);
                        break;

                    case "bias":
                        Bias = (float)ValidateSetting(this, innerText, name, Bias, errors);
                        break;

                    case "gain":
                        Gain = (float)ValidateSetting(this, innerText, name, Gain, errors);
                        break;

                    case "max":
                        Max = (float)ValidateSetting(this, innerText, name, Max, errors);
                        break;
                }
            }

            // Next check the child nodes
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement childNode = (XmlElement)node.ChildNodes[i];

                    string name = childNode.Name.ToLower();
                    string innerText = childNode.InnerText;

                    switch (name)
                    {
                        case "fixed_distance":
                            // The child form maps to the same property as the "dist" attribute.
                            // For example, <look_ahead
                            // dist="3.00"><fixed_distance>5</fixed_distance></look_ahead> ends
                            // with whatever ValidateSetting returns for "5".
                            Distance = (float)ValidateSetting(this, innerText, name, Distance, errors);
                            break;

                        case "adaptive_gain":
                            Gain = (float)ValidateSetting(this, innerText, name, Gain, errors);
                            break;

                        case "adaptive_max":
                            Max = (float)ValidateSetting(this, innerText, name, Max, errors);
                            break;
                    }
                }
            }
        }

        public void SetDefaults()
        {
            // Resets to adaptive mode. Every reset restores a 3 m Distance, no Bias, a Gain of 1.2
            // and a 25 m Max.
            Type = LookAheadType.Adaptive;
            Distance = 3f;
            Bias = 0f;
            Gain = 1.2f;
            Max = 25f;
        }
    }
    #endregion

    public class MachineSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Tractor and Implement are read with FromXmlNode instead of FromXmlElement. They are
        /// written only when the guidance types call for them.
        /// </summary>
        public DeviceSettings Tractor;
        public DeviceSettings Implement;

        /// <summary>
        /// Creates a new set of machine settings
        /// </summary>
        public MachineSettings()
        {
            Guidance = new GuidanceSettings();
            Workwidth = new WorkWidthSettings();
            // The main and aux INS and heading objects share a type and differ only by the index
            // passed to the constructor: 0 for main, 1 for aux.
            MainINS = new InsSettings(0);
            AuxINS = new InsSettings(1);
            MainHeading = new HeadingSettings(0);
            AuxHeading = new HeadingSettings(1);
            Steer = new ControlUnitSettings();
            Disk = new ControlUnitSettings();
            Sideshift = new SideShiftSettings();
            Grader = new GraderSettings();
            Drain = new DrainSettings();
            DualAxle = new DualAxleSettings();
            Plough = new PloughSettings();
            OnlandPlough = new OnlandPloughSettings();
            Track = new TrackSettings();

            Tractor = new DeviceSettings();
            IsoBus = new IsobusSettings();
            Implement = new DeviceSettings();
            ExtEvents = new ExternalEventSettings();
            WeatherSensor = new WeatherSensorSettings();
            StopAndGo = new StopAndGoSettings();
            VRA = new VRASettings();
            Raster = new RasterSettings();
            SCM = new SCMSettings();
            Registration = new RegistrationSettings();
            // Nmea1 and Nmea2 share a type. They are written with indexes 0 and 1 and are told
            // apart on reading by their id attribute.
            Nmea1 = new NMEASettings();
            Nmea2 = new NMEASettings();
            AttachedDevices = new AttachedDevicesSettings();
            // Runs last because it calls SetDefaults on every sub-object created above. Called
            // before they exist, it would throw NullReferenceException.
            SetDefaults(true);
        }

        /// <summary>
        /// Set to the local time by SetDefaults(true) and overwritten by the "modified" element
        /// when one is loaded.
        /// </summary>
        public DateTime Modified { get; set; }
        public GuidanceSettings Guidance { get; set; }
        public InsSettings MainINS { get; set; }
        public InsSettings AuxINS { get; set; }
        public NMEASettings Nmea1 { get; set; }
        public NMEASettings Nmea2 { get; set; }
        public HeadingSettings MainHeading { get; set; }
        public HeadingSettings AuxHeading { get; set; }
        public ControlUnitSettings Steer { get; set; }
        public ControlUnitSettings Disk { get; set; }
        public SideShiftSettings Sideshift { get; set; }
        public GraderSettings Grader { get; set; }
        public DrainSettings Drain { get; set; }
        public DualAxleSettings DualAxle { get; set; }
        public PloughSettings Plough { get; set; }
        public OnlandPloughSettings OnlandPlough { get; set; }
        public TrackSettings Track { get; set; }
        public IsobusSettings IsoBus { get; set; }
        public WorkWidthSettings Workwidth { get; set; }
        public StopAndGoSettings StopAndGo { get; set; }
        public ExternalEventSettings ExtEvents { get; set; }
        public VRASettings VRA { get; set; }
        public RasterSettings Raster { get; set; }
        public SCMSettings SCM { get; set; }
        public RegistrationSettings Registration { get; set; }
        public WeatherSensorSettings WeatherSensor { get; set; }
        public AttachedDevicesSettings AttachedDevices { get; set; }

        public bool AutoEnableTwin { get; set; }
        public bool AutoDisableTwin { get; set; }
        public bool UseHeadingForSafeMode { get; set; }

        /// <summary>
        /// Which heading and offtrack error to use to trigger "オフトラックアラーム"
        /// 0 = tractor
        /// 1 = implement
        /// 2 = tractor and implement
        /// </summary>
        public byte OfftrackErrorReference { get; set; }

        /// <summary>
        /// Sets the values for this object and its child objects to default values.
        /// </summary>
        public void SetDefaults(bool resetAll)
        {
            // With resetAll false, nothing is changed.
            if (resetAll)
            {
                Modified = DateTime.Now;
                AutoEnableTwin = false;
                AutoDisableTwin = false;
                UseHeadingForSafeMode = true;
                OfftrackErrorReference = 0;
                Guidance.SetDefaults();
                Workwidth.SetDefaults();
                Tractor.SetDefaults();
                Implement.SetDefaults();
                MainINS.SetDefaults();
                AuxINS.SetDefaults();
                MainHeading.SetDefaults();
                AuxHeading.SetDefaults();
                Steer.SetDefaults();
                Disk.SetDefaults();
                Sideshift.SetDefaults();
                Grader.SetDefaults();
                Drain.SetDefaults();
                DualAxle.SetDefaults();
                Plough.SetDefaults();
                OnlandPlough.SetDefaults();
                Track.SetDefaults();
                IsoBus.SetDefaults();
                ExtEvents.SetDefaults();
                WeatherSensor.SetDefaults();
                StopAndGo.SetDefaults();
                VRA.SetDefaults();
                Raster.SetDefaults();
                SCM.SetDefaults();
                Registration.SetDefaults();
                Nmea1.SetDefaults();
                Nmea2.SetDefaults();
                AttachedDevices.SetDefaults();
            }
        }

        /// <summary>
        /// Serializes this machine to an xml element
        /// </summary>
        /// <param name="doc">The XML document we will add this element to</param>
        /// <returns>An XML element representing the settings of this machine</returns>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement root = doc.CreateElement("machine");

            XmlElement newElement = doc.CreateElement("modified");
            // DateTime.ToString() uses the current culture, so the saved text depends on the
            // locale that wrote it, for example its day and month order.
            newElement.InnerText = Modified.ToString();
            root.AppendChild(newElement);

            root.AppendChild(Guidance.ToXmlElement(doc));

            // If the main guidance is some variation of sideshift then
            // we don't need these settings, otherwise we do.
            if (Guidance.Main != GuidanceType.SideShift &&
                Guidance.Main != GuidanceType.SideShift_CAN)
            {
                // The tractor element is left out only for the two sideshift main types. Every
                // other main type writes it.
                root.AppendChild(Tractor.ToXmlElement(doc));

            }

            // The implement element is written when an aux guidance is set or the main type is a
            // sideshift, plough, dual-axle or drainage type. For example, Main = Plough with Aux =
            // None writes both tractor and implement, and Main = SideShift writes only implement.
            // An element left out here leaves the loading object's current values in place.
            if (Guidance.Aux != GuidanceType.None ||
                Guidance.Main == GuidanceType.SideShift ||
                Guidance.Main == GuidanceType.SideShift_CAN ||
                Guidance.Main == GuidanceType.Plough ||
                Guidance.Main == GuidanceType.Plough_CAN ||
                Guidance.Main == GuidanceType.DualAxle ||
                Guidance.Main == GuidanceType.Drainage ||
                Guidance.Main == GuidanceType.Drainage_CAN)
            {
                root.AppendChild(Implement.ToXmlElement(doc));
            }

            // Add optional features
            newElement = doc.CreateElement("auto_disable_twin");
            // These four flags are always written, even at their default values.
            newElement.InnerText = AutoDisableTwin.ToString();
            root.AppendChild(newElement);

            newElement = doc.CreateElement("auto_enable_twin");
            newElement.InnerText = AutoEnableTwin.ToString();
            root.AppendChild(newElement);

            newElement = doc.CreateElement("heading_safemode");
            newElement.InnerText = UseHeadingForSafeMode.ToString();
            root.AppendChild(newElement);

            newElement = doc.CreateElement("arrow_reference");
            newElement.InnerText = OfftrackErrorReference.ToString();
            root.AppendChild(newElement);

           

            // The remaining sub-objects are always written. Steer and Disk share one type and are
            // told apart only by the element name passed in.
            root.AppendChild(Workwidth.ToXmlElement(doc));
            root.AppendChild(MainINS.ToXmlElement(doc));
            root.AppendChild(AuxINS.ToXmlElement(doc));
            root.AppendChild(MainHeading.ToXmlElement(doc));
            root.AppendChild(AuxHeading.ToXmlElement(doc));
            root.AppendChild(Steer.ToXmlElement(doc, "steer"));
            root.AppendChild(Disk.ToXmlElement(doc, "disk"));
            root.AppendChild(Sideshift.ToXmlElement(doc));
            root.AppendChild(Grader.ToXmlElement(doc));
            root.AppendChild(Drain.ToXmlElement(doc));
            root.AppendChild(DualAxle.ToXmlElement(doc));
            root.AppendChild(Plough.ToXmlElement(doc));
            root.AppendChild(OnlandPlough.ToXmlElement(doc));
            root.AppendChild(IsoBus.ToXmlElement(doc));
            root.AppendChild(Track.ToXmlElement(doc));
            root.AppendChild(ExtEvents.ToXmlElement(doc));
            root.AppendChild(WeatherSensor.ToXmlElement(doc));
            root.AppendChild(StopAndGo.ToXmlElement(doc));
            root.AppendChild(VRA.ToXmlElement(doc));
            root.AppendChild(Raster.ToXmlElement(doc));
            root.AppendChild(SCM.ToXmlElement(doc));
            root.AppendChild(Registration.ToXmlElement(doc));

            // The second argument is the instance index, which must match the id that
            // FromXmlElement checks: 0 for Nmea1, 1 for Nmea2.
            root.AppendChild(Nmea1.ToXmlElement(doc, 0));
            root.AppendChild(Nmea2.ToXmlElement(doc, 1));
            root.AppendChild(AttachedDevices.ToXmlElement(doc));

            return root;
        }

        /// <summary>
        /// Initialize this machine based on an XmlElement created from a profile or archived machine file.
        /// </summary>
        /// <param name="node">The XmlElement representing a machine</param>
        /// <param name="errors">A list of errors that occurred while deserializing</param>
        public void FromXmlElement(XmlNode node, List<SettingsErrorHandler.SettingsError> errors)
        {
            // Element names are lower-cased before matching, and several legacy names map to the
            // same sub-object. A sub-object with no element keeps its current values, so on a
            // freshly constructed object any missing part stays at its defaults.
            XmlElement childNode;
            string childName, childInnerText;
            int childCount = node.ChildNodes.Count;
            childName = childInnerText = "";

            for (int i = 0; i <= childCount - 1; i++)
            {
                // Exact type comparison skips comments, text and whitespace nodes between the
                // elements.
                if (node.ChildNodes[i].GetType() != typeof(XmlElement))
                    continue;
                childNode = (XmlElement)node.ChildNodes[i];
                switch (childNode.Name.ToLower())
                {
                    // name and type are not stored in this class. They are collected here and
                    // combined into Tractor.Name after the loop, and when either appears more than
                    // once the last one wins.
                    case "name":
                        childName = childNode.InnerText;
                        break;

                    case "type":
                        childInnerText = childNode.InnerText;
                        break;

                    case "modified":
                        // The result must unbox to DateTime. A value written by ToXmlElement is
                        // culture-formatted text, and it is handed to ValidateSetting as it is.
                        Modified = (DateTime)ValidateSetting(this, childNode.InnerText, childName, Modified, errors);
                        break;

                    case "guidance":
                        Guidance.FromXmlElement(childNode, errors);
                        break;

                    case "auto_disable_twin":
                        AutoDisableTwin = (bool)ValidateSetting(this, childNode.InnerText, childName, AutoDisableTwin, errors);
                        break;

                    case "auto_enable_twin":
                        AutoEnableTwin = (bool)ValidateSetting(this, childNode.InnerText, childName, AutoEnableTwin, errors);
                        break;

                    case "heading_safemode":
                        UseHeadingForSafeMode = (bool)ValidateSetting(this, childNode.InnerText, childName, UseHeadingForSafeMode, errors);
                        break;

                    case "arrow_reference":
                        // The unboxing cast needs ValidateSetting to return a boxed byte. A boxed
                        // int would throw InvalidCastException.
                        OfftrackErrorReference = (byte)ValidateSetting(this, childNode.InnerText, childName, OfftrackErrorReference, errors);
                        break;

                    // "main_antenna" is now deprecated and is replaced with "tractor"
                    // We will support both for now so that all legacy profiles don't break
                    case "tractor":
                    case "main_antenna":
                        Tractor.FromXmlNode(childNode, errors);
                        break;

                    // "aux_antenna" is now deprecated and is replaced with "implement"
                    // We will support both for now so that all legacy profiles don't break
                    case "implement":
                    case "aux_antenna":
                    // aux1_antenna is accepted as a third name for the implement data. aux1_ins
                    // likewise serves as an alternative name for AuxINS below.
                    case "aux1_antenna":
                        Implement.FromXmlNode(childNode, errors);
                        break;

                    case "main_ins":
                        MainINS.FromXmlElement(childNode, errors);
                        break;

                    case "aux_ins":
                    case "aux1_ins":
                        AuxINS.FromXmlElement(childNode, errors);
                        break;

                    case "main_heading":
                        MainHeading.FromXmlElement(childNode, errors);
                        break;
                        
                    // Only "aux1_heading" loads AuxHeading. There is no shorter alias here, as
                    // there is for the antenna and INS entries.
                    case "aux1_heading":
                        AuxHeading.FromXmlElement(childNode, errors);
                        break;

                    case "steer":
                        Steer.FromXmlElement(childNode, errors);
                        break;

                    case "disk":
                        Disk.FromXmlElement(childNode, errors);
                        break;

                    case "sideshift":
                        Sideshift.FromXmlElement(childNode, errors);
                        break;

                    case "grader":
                        Grader.FromXmlElement(childNode, errors);
                        break;

                    case "drain":
                        Drain.FromXmlElement(childNode, errors);
                        break;

                    case "dual_axle":
                        DualAxle.FromXmlElement(childNode, errors);
                        break;

                    // The plough data is matched on "ploegen". Whatever element name
                    // PloughSettings writes must equal this label, or a saved plough section is
                    // silently skipped on load.
                    case "ploegen":
                        Plough.FromXmlElement(childNode, errors);
                        break;

                    case "onland_plough":
                        OnlandPlough.FromXmlElement(childNode, errors);
                        break;

                    case "isobus":
                        IsoBus.FromXmlElement(childNode, errors);
                        break;

                    case "track":
                        Track.FromXmlElement(childNode, errors);
                        break;

                    case "workwidth":
                    // default_width is an alternative name that loads the same work width object.
                    case "default_width":
                        Workwidth.FromXmlElement(childNode, errors);
                        break;

                    case "extevents":
                        ExtEvents.FromXmlElement(childNode, errors);
                        break;

                    case "weathersensor":
                        WeatherSensor.FromXmlElement(childNode, errors);
                        break;

                    case "stopandgo":
                        StopAndGo.FromXmlElement(childNode, errors);
                        break;

                    case "vra":
                        VRA.FromXmlElement(childNode, errors);
                        break;

                    case "raster":
                        Raster.FromXmlElement(childNode, errors);
                        break;

                    case "scm":
                        SCM.FromXmlElement(childNode, errors);
                        break;
                        
                    case "registration":
                        Registration.FromXmlElement(childNode, errors);
                        break;

                    case "nmea":
                        // The id attribute picks the target: 0 loads Nmea1, 1 loads Nmea2, and any
                        // other byte value is ignored. A missing, non-numeric or out-of-range id,
                        // such as "256", makes Byte.Parse throw and ends the whole load.
                        byte index = Byte.Parse(childNode.GetAttribute("id"));
                        if (index == 0)
                            Nmea1.FromXmlElement(childNode, errors);

                        if (index == 1)
                            Nmea2.FromXmlElement(childNode, errors);
                        break;
                    case "attached_devices":
                        AttachedDevices.FromXmlElement(childNode, errors);
                        break;
                }
            }

            // Sets the Tractor name to the profile's name + type.
            string finalname = string.Format("{0} {1}", childName, childInnerText);
            // The format always inserts a space, so finalname has length 1 only when both name and
            // type are empty. For example, "North" and "4WD" give "North 4WD", a name with no type
            // gives "North " with a trailing space, and neither gives " ", which leaves
            // Tractor.Name unchanged.
            if (finalname.Length > 1)
            {
                Tractor.Name = finalname;
            }
        }
    }
}

/*
 * Holds the raster configuration and converts it to and from a "raster" XML element. A new
 * instance gets its values from SetDefaults, which also creates the two RasterSignalSettings
 * objects that both XML methods work through. FromXmlElement then overwrites only the values whose
 * elements it finds, so absent or invalid entries keep their current values. Every parsed value
 * goes through the inherited ValidateSetting, which adds failures to the caller's error list
 * instead of throwing. ToXmlElement writes the detailed settings only when IsActive is true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;


namespace Mivatix.Common
{
    public class RasterSettings : SettingsErrorHandler
    {
        public RasterSettings()
        {
            SetDefaults();
        }

        public bool IsActive { get; set; }
        
        public RasterSignalSettings Signal1 { get; set; }
        public RasterSignalSettings Signal2 { get; set; }

        public RasterMode Mode { get; set; }

        public float D1 { get; set; }
        public float D2 { get; set; }
        public float D3 { get; set; }
        public float Q2 { get; set; }
        public int Margin { get; set; }
        
        public bool RequiresAutosteer { get; set; }
        public bool RequiresForwardDriving { get; set; }
        public bool RequiresInFieldBoundary { get; set; }

        public bool LinkToRegistration { get; set; }
        public bool LinkToHeadlandDetection { get; set; }

        /// <summary>
        /// Each D value is written with its OutputForDn as attribute A of the same element, and
        /// FromXmlElement reads the pair back from that element.
        /// </summary>
        public RasterSignalOutput OutputForD1 { get; set; }
        public RasterSignalOutput OutputForD2 { get; set; }
        public RasterSignalOutput OutputForD3 { get; set; }

        public bool SnapToGuidanceLine { get; set; }

        public bool HideCoverage { get; set; }

        public float SecondaryHeadlandOffset { get; set; }
        public bool Diagnostics { get; set; }

        /// <summary>
        /// Builds the element in doc but does not attach it, so the caller must append it. When
        /// IsActive is false the result is only &lt;raster active="False"/&gt;. Reading that
        /// element back changes IsActive alone and leaves every other value as the reading object
        /// already holds it.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            var root = doc.CreateElement("raster");

            root.SetAttribute("active", IsActive.ToString());

            if (IsActive)
            {
                XmlElement node;

                node = doc.CreateElement("Mode");
                // Mode is written as its numeric value ("D" format), while the OutputForDn
                // attributes use enum names. ValidateSetting's Enum.Parse accepts both forms on
                // read.
                node.InnerText = Mode.ToString("D");
                root.AppendChild(node);

                node = doc.CreateElement("D1");
                node.SetAttribute("A", OutputForD1.ToString());
                // F4 with invariant culture always gives four decimals and a dot separator, e.g.
                // 1.23456 becomes "1.2346". Values are therefore rounded to four places on each
                // save.
                node.InnerText = D1.ToString("F4", CultureInfo.InvariantCulture);
                root.AppendChild(node);

                node = doc.CreateElement("D2");
                node.SetAttribute("A", OutputForD2.ToString());
                node.InnerText = D2.ToString("F4", CultureInfo.InvariantCulture);
                root.AppendChild(node);

                node = doc.CreateElement("D3");
                node.SetAttribute("A", OutputForD3.ToString());
                node.InnerText = D3.ToString("F4", CultureInfo.InvariantCulture);
                root.AppendChild(node);
                
                node = doc.CreateElement("Q2");
                node.InnerText = Q2.ToString("F4", CultureInfo.InvariantCulture);
                root.AppendChild(node);

                node = doc.CreateElement("Margin");
                node.InnerText = Margin.ToString();
                root.AppendChild(node);

                // Signal1 and Signal2 must be non-null here; SetDefaults guarantees that for any
                // constructed instance. The second argument passes index 1 or 2.
                root.AppendChild(Signal1.ToXmlElement(doc, 1));
                root.AppendChild(Signal2.ToXmlElement(doc, 2));

                node = doc.CreateElement("SecondHeadlandOffset");
                node.InnerText = SecondaryHeadlandOffset.ToString("F4", CultureInfo.InvariantCulture);
                root.AppendChild(node);

                // Conditions and Options pack booleans into single-letter attributes. The letters
                // must stay in step with the matching branches in FromXmlElement: A is autosteer,
                // B is forward driving and C is in-field boundary.
                node = doc.CreateElement("Conditions");
                node.SetAttribute("A", RequiresAutosteer.ToString());
                node.SetAttribute("B", RequiresForwardDriving.ToString());
                node.SetAttribute("C", RequiresInFieldBoundary.ToString());
                root.AppendChild(node);

                node = doc.CreateElement("Options");
                // Options mapping: A is link to registration, B is link to headland detection, C
                // is snap to guidance line and D is hide coverage.
                node.SetAttribute("A", LinkToRegistration.ToString());
                node.SetAttribute("B", LinkToHeadlandDetection.ToString());
                node.SetAttribute("C", SnapToGuidanceLine.ToString());
                node.SetAttribute("D", HideCoverage.ToString());
                root.AppendChild(node);

                node = doc.CreateElement("Diagnostics");
                node.InnerText = Diagnostics.ToString();
                root.AppendChild(node);
            }

            return root;
        }

        /// <summary>
        /// Updates this instance in place and does not call SetDefaults first, so values missing
        /// from the element survive from before. Element names are matched case-sensitively and
        /// unknown ones are ignored. If an element appears twice, the later one wins, because each
        /// case simply reassigns.
        /// </summary>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            if (node.HasAttributes)
            {
                // Only the first attribute is examined. If it is not named "active", IsActive
                // keeps its current value, and any other attributes are never looked at.
                switch (node.Attributes[0].Name)
                {
                    case "active":
                        // The cast works because ValidateSetting returns either a value parsed to
                        // the default's own type or the default itself.
                        IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value, node.Attributes[0].Name, IsActive, errors);
                        break;
                }
            }

            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                // The exact type test skips comments, text and whitespace nodes among the
                // children.
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var childNode = (XmlElement)node.ChildNodes[i];

                    var name = childNode.Name;
                    var innerText = childNode.InnerText;

                    switch (name)
                    {
                        case "Mode":
                            Mode = (RasterMode)ValidateSetting(this, innerText, name, Mode, errors);
                            break;
                        case "D1":
                            // A bad number leaves D1 unchanged and adds an error tagged "D1". The
                            // A attribute is then read on its own; if it is empty or missing,
                            // OutputForD1 keeps its value.
                            D1 = (float)ValidateSetting(this, innerText, name, D1, errors);

                            innerText = childNode.GetAttribute("A");
                            if (!string.IsNullOrEmpty(innerText))
                                OutputForD1 = (RasterSignalOutput)ValidateSetting(this, innerText, name, OutputForD1, errors);

                            break;
                        case "D2":
                            D2 = (float)ValidateSetting(this, innerText, name, D2, errors);

                            innerText = childNode.GetAttribute("A");
                            if (!string.IsNullOrEmpty(innerText))
                                OutputForD2 = (RasterSignalOutput)ValidateSetting(this, innerText, name, OutputForD2, errors);

                            break;
                        case "D3":
                            D3 = (float)ValidateSetting(this, innerText, name, D3, errors);

                            innerText = childNode.GetAttribute("A");
                            if (!string.IsNullOrEmpty(innerText))
                                OutputForD3 = (RasterSignalOutput)ValidateSetting(this, innerText, name, OutputForD3, errors);
                            break;
                        case "Q2":
                            Q2 = (float)ValidateSetting(this, innerText, name, Q2, errors);
                            break;
                        case "Margin":
                            Margin = (int)ValidateSetting(this, innerText, name, Margin, errors);
                            break;
                        // These elements carry the signal type as inner text, the duration in
                        // attribute A and the delay in attribute B. This class's ToXmlElement does
                        // not itself write elements named Signal1 or Signal2; reading them still
                        // updates the signal objects.
                        case "Signal1":
                            Signal1.Type = (SignalOutType)ValidateSetting(this, innerText, name, Signal1.Type, errors);

                            innerText = childNode.GetAttribute("A");
                            if (!string.IsNullOrEmpty(innerText))
                                Signal1.Duration = (int)ValidateSetting(this, innerText, name, Signal1.Duration, errors);

                            innerText = childNode.GetAttribute("B");
                            if (!string.IsNullOrEmpty(innerText))
                                Signal1.Delay = (int)ValidateSetting(this, innerText, name, Signal1.Delay, errors);

                            break;
                        case "Signal2":
                            Signal2.Type = (SignalOutType)ValidateSetting(this, innerText, name, Signal2.Type, errors);

                            innerText = childNode.GetAttribute("A");
                            if (!string.IsNullOrEmpty(innerText))
                                Signal2.Duration = (int)ValidateSetting(this, innerText, name, Signal2.Duration, errors);

                            innerText = childNode.GetAttribute("B");
                            if (!string.IsNullOrEmpty(innerText))
                                Signal2.Delay = (int)ValidateSetting(this, innerText, name, Signal2.Delay, errors);
                            break;
                        // Hands the whole child to the matching signal's own FromXmlElement. An ID
                        // other than "1" or "2", or a missing ID, is skipped without adding an
                        // error.
                        case "Signal":
                            // <Signal ID="1">

                            innerText = childNode.GetAttribute("ID");

                            if (!string.IsNullOrEmpty(innerText))
                            {
                                if (innerText.Equals("1"))
                                    Signal1.FromXmlElement(childNode, errors);
                                if (innerText.Equals("2"))
                                    Signal2.FromXmlElement(childNode, errors);
                            }

                            break;
                        case "AntennaOffset":
                            // PointF is a struct, so Y cannot be assigned through the Offset
                            // property. The code parses the new Y with the current Y as fallback,
                            // then replaces Offset with a new point that keeps the old X.
                            var y = (float)ValidateSetting(this, innerText, name, Signal1.Offset.Y, errors);
                            Signal1.Offset = new PointF(Signal1.Offset.X, y);
                            break;
                        case "SecondHeadlandOffset":
                            SecondaryHeadlandOffset = (float)ValidateSetting(this, innerText, name, SecondaryHeadlandOffset, errors);
                            break;
                        case "Reference":
                            // Reference is applied to Signal1 only; Signal2 is not touched by this
                            // element.
                            Signal1.Reference = (RasterReference)ValidateSetting(this, innerText, name, Signal1.Reference, errors);
                            break;
                        case "Conditions":
                            innerText = childNode.GetAttribute("A");
                            if (!string.IsNullOrEmpty(innerText))
                                RequiresAutosteer = (bool)ValidateSetting(this, innerText, name, RequiresAutosteer, errors);

                            innerText = childNode.GetAttribute("B");
                            if (!string.IsNullOrEmpty(innerText))
                                RequiresForwardDriving = (bool)ValidateSetting(this, innerText, name, RequiresForwardDriving, errors);

                            innerText = childNode.GetAttribute("C");
                            if (!string.IsNullOrEmpty(innerText))
                                RequiresInFieldBoundary = (bool)ValidateSetting(this, innerText, name, RequiresInFieldBoundary, errors);
                            break;
                        case "Options":
                            innerText = childNode.GetAttribute("A");
                            if (!string.IsNullOrEmpty(innerText))
                                LinkToRegistration = (bool)ValidateSetting(this, innerText, name, LinkToRegistration, errors);

                            innerText = childNode.GetAttribute("B");
                            if (!string.IsNullOrEmpty(innerText))
                                LinkToHeadlandDetection = (bool)ValidateSetting(this, innerText, name, LinkToHeadlandDetection, errors);

                            innerText = childNode.GetAttribute("C");
                            if (!string.IsNullOrEmpty(innerText))
                                SnapToGuidanceLine = (bool)ValidateSetting(this, innerText, name, SnapToGuidanceLine, errors);

                            innerText = childNode.GetAttribute("D");
                            if (!string.IsNullOrEmpty(innerText))
                                HideCoverage = (bool)ValidateSetting(this, innerText, name, HideCoverage, errors);
                            break;
                        case "Diagnostics":
                            Diagnostics = (bool)ValidateSetting(this, innerText, name, Diagnostics, errors);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resets every property to its default. Signal1 and Signal2 are replaced with new objects
        /// rather than reset. Any references to the previous signal objects held elsewhere
        /// therefore stop reflecting this instance's settings.
        /// </summary>
        public void SetDefaults()
        {
            IsActive = false;

            Mode = RasterMode.Rectangle;

            Signal1 = new RasterSignalSettings();
            Signal2 = new RasterSignalSettings();

            D1 = 1;
            D2 = 0.5f;
            D3 = 0;
            Q2 = 0;
            Margin = 4;

            SecondaryHeadlandOffset = 0;

            RequiresAutosteer = false;
            RequiresForwardDriving = false;
            RequiresInFieldBoundary = false;
            LinkToRegistration = false;
            LinkToHeadlandDetection = false;
            Diagnostics = false;

            // These are the only two flags in this method that default to true.
            SnapToGuidanceLine = true;
            HideCoverage = true;

            // By default D1 maps to Signal1, D2 maps to Signal2 and D3 maps to None.
            OutputForD1 = RasterSignalOutput.Signal1;
            OutputForD2 = RasterSignalOutput.Signal2;
            OutputForD3 = RasterSignalOutput.None;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Xml;
using Mivatix.Common;

namespace SettingsExample
{
    /// <summary>
    /// Usage: SettingsExample.exe MACHINE_SETTINGS.xml
    /// Reads the machine settings, prints each error on standard error, and writes the settings
    /// back as XML to standard output.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: SettingsExample.exe MACHINE_SETTINGS.xml");
                return 2;
            }
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(args[0]);

            var settings = new MachineSettings();
            var errors = new List<SettingsErrorHandler.SettingsError>();
            settings.FromXmlElement(doc.DocumentElement, errors);
            foreach (var error in errors)
                Console.Error.WriteLine(error.Exception.Message);

            var output = new XmlDocument();
            output.AppendChild(settings.ToXmlElement(output));
            var writer = XmlWriter.Create(Console.Out, new XmlWriterSettings { Indent = true });
            output.Save(writer);
            writer.Flush();
            Console.WriteLine();
            return errors.Count == 0 ? 0 : 1;
        }
    }
}

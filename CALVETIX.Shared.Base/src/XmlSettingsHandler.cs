/*
 * Reads, writes and schema-checks one XML settings file whose path is fixed at construction,
 * mapping it to and from a TType object with XmlSerializer. Validate streams the whole file
 * through a validating reader. Its event handler throws, so the first schema violation ends
 * validation. SaveSettings writes indented UTF-16 XML and ReadSettings deserializes it back. Both
 * wrap any failure in an ApplicationException that names the file and keeps the cause as its inner
 * exception.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using CALVETIX.Shared.Base.Properties;
namespace CALVETIX.Shared.Base
{
	public class XmlSettingsHandler<TType> where TType : class
	{
		private readonly string fullPathToSettings;
		public XmlSettingsHandler(string fullPathToSettings)
		{
			this.fullPathToSettings = fullPathToSettings;
		}
		public void Validate(string pathToSchema)
		{
			// A null or empty schema path skips validation entirely and raises no error.
			if (!string.IsNullOrEmpty(pathToSchema))
			{
				XmlReaderSettings readerSettings = new XmlReaderSettings();
				readerSettings.CheckCharacters = true;
				// A null target namespace takes the namespace from the schema file itself.
				readerSettings.Schemas.Add(null, pathToSchema);
				readerSettings.ValidationType = ValidationType.Schema;
				readerSettings.ValidationEventHandler += readerSettings_ValidationEventHandler;
				using (XmlReader reader = XmlReader.Create(fullPathToSettings, readerSettings))
				{
					try
					{
						// The loop body is empty because reading to the end of the file is what
						// drives validation.
						while (reader.Read()) { }
					}
					catch (XmlException exception)
					{
						throw new ApplicationException(string.Format("{0}: {1}\n\n{2}", Resources.ERROR_VALIDATING_XML, fullPathToSettings, exception.Message), exception);
					}
					finally
					{
						reader.Close();
					}
				}
			}
		}
		private void readerSettings_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
		{
			throw new ApplicationException(string.Format("{0}: {1}\n\n{2}", Resources.ERROR_VALIDATING_XML, fullPathToSettings, e.Message), e.Exception);
		}
		public void SaveSettings(TType settingsObject)
		{
			XmlSerializer settingsSerializer = new XmlSerializer(typeof(TType));
			XmlWriterSettings settingsWriterSettings = new XmlWriterSettings();
			settingsWriterSettings.Indent = true;
			settingsWriterSettings.CheckCharacters = true;
			// Encoding.Unicode is UTF-16 little-endian, and the XML declaration is written to
			// match it.
			settingsWriterSettings.Encoding = Encoding.Unicode;
			try
			{
				using (XmlWriter settingsWriter = XmlWriter.Create(fullPathToSettings, settingsWriterSettings))
				{
					if (settingsWriter != null)
					{
						settingsSerializer.Serialize(settingsWriter, settingsObject);
						settingsWriter.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(string.Concat(Resources.ERROR_SAVE_SETTINGS, ":\n", fullPathToSettings), ex);
			}
		}
		public TType ReadSettings()
		{
			XmlSerializer settingsSerializer = new XmlSerializer(typeof(TType));
			XmlReaderSettings settingsReaderSettings = new XmlReaderSettings();
			settingsReaderSettings.CheckCharacters = true;
			try
			{
				using (XmlReader settingsReader = XmlReader.Create(fullPathToSettings, settingsReaderSettings))
				{
					// A document that does not fit TType makes Deserialize throw, and that error
					// is wrapped below like any other failure.
					TType result = (TType)settingsSerializer.Deserialize(settingsReader);
					settingsReader.Close();
					return result;
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(string.Concat(Resources.ERROR_LOAD_SETTINGS, ":\n", fullPathToSettings), ex);
			}
		}
	}
}

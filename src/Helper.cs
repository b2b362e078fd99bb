/*
 * Converts objects to and from XML strings with XmlSerializer. SaveManager keeps its Save state in
 * PlayerPrefs this way, and the cloud payload embeds the same XML.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class Helper {
   public static string Serialize<T>(this T toSerialize) {
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
      StringWriter textWriter = new StringWriter();
      
      xmlSerializer.Serialize(textWriter, toSerialize);
      
      Debug.Log("String to serialize "+ textWriter.ToString());
      
      return textWriter.ToString();
   }

   public static T Desirializer<T>(this string toDesirialize) {

      Debug.Log("String to desirialize"+ toDesirialize);
      
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
      StringReader textReader = new StringReader(toDesirialize);
      XmlReaderSettings readerSettings = new XmlReaderSettings();
      // DTDs are prohibited and no resolver is set, so input with a document type declaration
      // makes the reader throw instead of expanding or fetching anything.
      readerSettings.DtdProcessing = DtdProcessing.Prohibit;
      readerSettings.XmlResolver = null;
      XmlReader xmlReader = XmlReader.Create(textReader, readerSettings);
      
      return (T)xmlSerializer.Deserialize(xmlReader);
   }
}

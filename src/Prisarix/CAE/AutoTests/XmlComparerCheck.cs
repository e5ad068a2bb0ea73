/*
 * Builds two XML files with the same ten child elements and three attributes each. The second file
 * writes elements and attributes in reverse order. The test asserts that the comparer reports the
 * files as equal, after first posting whether the comparer picked its XmlDiff method.
 */
using Prisarix.AutoTest;
using Prisarix.CAE.AutoTest;
using static Prisarix.OS;
using System.IO;
using System.Xml;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio.AutoTest;

namespace Prisarix.CAE.AutoTests
{
    /// <summary>
    /// Проверка работы класса XmlComparer.
    /// Сам контейнер работает в связке с дополнительной dll xmldiffpatch.dll.
    /// </summary>
    [CwTestClass]
    public sealed class XmlComparerCheck
    {
        [CwTest]
        public void CheckComparer()
        {
            XmlComparer xmlComparer = new XmlComparer();
            // This message is informational only; it is posted in both cases and does not decide
            // the test result.
            Assert.Message((int) xmlComparer.ComparerMethod == (int) XmlComparer.XmlComparerMethod.XmlDiff
                               ? new TestMessage("XmlDiffPath assembly loaded")
                               : new TestMessage("XmlDiffPath assembly not loaded"));

            // Создаем 2 файла с элементами в разном порядке.
            // Проверяем соответственно.

            XmlDocument firstDoc = new XmlDocument();
            XmlElement xmlElement = firstDoc.CreateElement("rootElement");
            firstDoc.AppendChild(xmlElement);

            // Child i gets attributes Attribute0 to Attribute2 with values "0" to "2". For
            // example, ChildElement3 has Attribute0="0", Attribute1="1" and Attribute2="2".
            for (int i = 0; i < 10; i++)
            {
                XmlElement childElement = firstDoc.CreateElement($"ChildElement{i}");
                for (int j = 0; j < 3; j++)
                {
                    SetAttribute(firstDoc, childElement, $"{j}");
                }

                xmlElement.AppendChild(childElement);
            }

            // GetTempFileName creates an empty file, which Save then overwrites with the document.
            string firstFile = Path.GetTempFileName();
            firstDoc.Save(firstFile);


            XmlDocument secondDoc = new XmlDocument();

            XmlElement rootElement = secondDoc.CreateElement("rootElement");
            secondDoc.AppendChild(rootElement);

            // The names and values match the first document, but ChildElement9 comes first and
            // each element starts with Attribute2, so only the order differs.
            for (int i = 9; i >= 0; i--)
            {
                XmlElement childElement = secondDoc.CreateElement($"ChildElement{i}");
                for (int j = 2; j >= 0; j--)
                {
                    SetAttribute(secondDoc, childElement, $"{j}");
                }

                rootElement.AppendChild(childElement);
            }

            string secondFile = Path.GetTempFileName();
            secondDoc.Save(secondFile);

            // The test passes only on Equal; Unknown, Different or Exception fail it.
            Assert.True(xmlComparer.CompareXml(firstFile, secondFile) == ProjectTestResults.Equal, "Files are different");

        }

        /// <summary>
        /// The attribute name and value come from the same string, so "1" gives Attribute1="1".
        /// </summary>
        private void SetAttribute(XmlDocument xmlDocument, XmlNode element, string val)
        {
            XmlAttribute curAttribute = xmlDocument.CreateAttribute("Attribute" + val);
            curAttribute.Value = val;
            element.Attributes.Append(curAttribute);
        }
    }
}

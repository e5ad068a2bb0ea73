using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Prisarix.RBim.Feedback.Command
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [XmlType(Namespace = "http://microsoft.com/webservices/")]
    public class FeedbackParams
    {
        #region Fields

        private string emailField;

        private string descriptionField;

        private string environmentField;

        #endregion

        #region Properties

        public string Email
        {
            get { return this.emailField; }
            set { this.emailField = value; }
        }

        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        public string Environment
        {
            get { return environmentField; }
            set { environmentField = value; }
        }

        #endregion
    }
}

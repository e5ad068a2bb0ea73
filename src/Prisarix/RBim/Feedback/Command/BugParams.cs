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
    public class BugParams
    {
        #region Fields

        private string emailField;

        private string commentField;

        private string exceptionField;

        private string innerExceptionField;

        private string stackTraceField;

        private string environmentField;

        #endregion

        #region Properties

        public string Email
        {
            get { return this.emailField; }
            set { this.emailField = value; }
        }

        public string Comment
        {
            get { return this.commentField; }
            set { this.commentField = value; }
        }

        public string Exception
        {
            get { return this.exceptionField; }
            set { this.exceptionField = value; }
        }

        public string InnerException
        {
            get { return this.innerExceptionField; }
            set { this.innerExceptionField = value; }
        }

        public string StackTrace
        {
            get { return this.stackTraceField; }
            set { this.stackTraceField = value; }
        }

        public string Environment
        {
            get { return this.environmentField; }
            set { this.environmentField = value; }
        }

        #endregion
    }
}

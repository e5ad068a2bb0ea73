/*
 * Binding target for SendBugWindow over a BugParams instance; Email and Comment write through to
 * it and raise PropertyChanged, while BugInformation is computed on each read.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prisarix.Common;

namespace Prisarix.RBim.Feedback.Command
{
    internal sealed class SendBugWindowViewModel : INotifyPropertyChanged
    {
        private readonly BugParams _bugParams;

        #region Constructors

        public SendBugWindowViewModel(BugParams bugParams)
        {
            Guard.ThrowIf.Argument.IsNull(bugParams, "bugParams");

            this._bugParams = bugParams;
        }

        #endregion

        #region Properties

        public string Email
        {
            get { return this._bugParams.Email; }
            set
            {
                this._bugParams.Email = value;

                this.OnPropertyChanged();
            }
        }

        public string Comment
        {
            get { return this._bugParams.Comment; }
            set
            {
                this._bugParams.Comment = value;

                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Puts the message and stack trace on separate lines, e.g. "Boom" and "at A()" give
        /// "Boom", then NewLine, then "at A()"; a null part becomes empty, and no change
        /// notification is raised for this property.
        /// </summary>
        public string BugInformation => this._bugParams.Exception + Environment.NewLine + this._bugParams.StackTrace;

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

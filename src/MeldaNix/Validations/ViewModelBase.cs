/*
 * Provides a base for view models that holds shared bindable state: an error message and its
 * visibility, a busy flag, view opacity, a success popup flag and a no-internet flag. Each setter
 * compares the new value with the stored one and calls NotifyPropertyChanged only when it differs.
 * The constructor subscribes to the connectivity plugin, so IsInternetNotConnected follows the
 * latest connectivity change the plugin reports. InitializeAsync is an overridable hook that
 * receives navigation data and completes at once by default.
 */
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MeldaNix.Validations
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public ViewModelBase()
        {
            // The static connectivity singleton keeps a reference to every instance through this
            // handler. The handler is not detached anywhere in this class.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChange;
        }

        private void Current_ConnectivityChange(object sender, ConnectivityChangedEventArgs e)
        {
            // Stores the inverse of e.IsConnected. The flag is only updated by this event, so it
            // stays false until the first connectivity change is reported.
            if (e.IsConnected == true)
            {
                IsInternetNotConnected = false;
            }
            else
            {
                IsInternetNotConnected = true;
            }
        }

        public virtual Task InitializeAsync(object navigationData)
        {
            // Returns an already-completed task, so callers that await the base version continue
            // without delay. The false result is not observable through the Task return type.
            return Task.FromResult(false);
          
        }
        /// <summary>
        /// These audit fields are plain auto-properties that raise no notification, so a view bound
        /// to them will not refresh when they change.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int? UpdatedBy { get; set; }
        public DateTime UpdatedDate { get; set; }
        public int? Status { get; set; }

        #region Custom Error message Show and Hide
        private String _customErrorMessage;
        public String CustomErrorMessage
        {
            get { return _customErrorMessage; }
            set
            {
                // The same equality guard appears in every setter below: assigning an unchanged
                // value raises no event, which avoids redundant UI updates.
                if (_customErrorMessage != value)
                {
                    _customErrorMessage = value;
                    NotifyPropertyChanged("CustomErrorMessage");
                }
            }
        }
        private bool _isErrorMessageShow;
        public bool IsErrorMessageShow
        {
            get { return _isErrorMessageShow; }
            set
            {
                if (_isErrorMessageShow != value)
                {
                    _isErrorMessageShow = value;
                    NotifyPropertyChanged("IsErrorMessageShow");
                }
            }
        }
        #endregion

        #region ActivityIndicator
        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    NotifyPropertyChanged("IsBusy");
                }
            }
        }
        /// <summary>
        /// Holds 0 until a derived class assigns it.
        /// </summary>
        private float _viewOppacity;
        public float ViewOppacity
        {
            get { return _viewOppacity; }
            set
            {
                if (_viewOppacity != value)
                {
                    _viewOppacity = value;
                    NotifyPropertyChanged("ViewOppacity");
                }
            }
        }

        #endregion

        #region Success Popup
        private bool _isShowSuccessMessage;

        public bool IsShowSuccessMessage
        {
            get { return _isShowSuccessMessage; }
            set
            {
                if (_isShowSuccessMessage != value)
                {
                    _isShowSuccessMessage = value;
                    NotifyPropertyChanged("IsShowSuccessMessage");
                }
            }
        }
        #endregion

        #region No Internet Error Message
        private bool _isInternetNotConnected;

        public bool IsInternetNotConnected
        {
            get { return _isInternetNotConnected; }
            set
            {
                if (_isInternetNotConnected != value)
                {
                    _isInternetNotConnected = value;
                    NotifyPropertyChanged("IsInternetNotConnected");
                }
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter in this class passes the name explicitly. When the argument is omitted,
        /// CallerMemberName supplies the name of the calling member.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

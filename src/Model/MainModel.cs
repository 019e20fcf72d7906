/*
 * Keeps a view model whose constructor stores the new instance in a static field for global
 * access, and exposes a FormSwitcher whose setter raises a change notification.
 */
namespace VideoCompressor.Model
{
    using AbGui;

    using AbSettings;


    public class MainModel : ViewModelBase
    {
        public static MainModel _instance;

        public static MainModel Instance
        {
            get { return _instance; }
        }

        private FormSwitcher _formSwitcher;

        public FormSwitcher FormSwitcher
        {
            get
            {
                return _formSwitcher;
            }
            set
            {
                _formSwitcher = value;
                InvokePropertyChanged("FormSwitcher");
            }
        }



        public MainModel(FormSwitcher control)
        {
            // Each construction overwrites the static reference, so Instance returns the latest
            // model, or null before any is built.
            _instance = this;
            this._formSwitcher = control;
        }
    }
}

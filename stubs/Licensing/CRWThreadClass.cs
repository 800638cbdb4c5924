// Stand-in for the vendor's licence object AdxCRWLoader.CRWThreadClass (a COM object that checks the
// registration, activation and trial period of an add-in). This stand-in always refuses: the copy is
// not registered, not activated and has no trial days left, whatever key, setting or date is given.
namespace AdxCRWLoader
{
    public class CRWThreadClass
    {
        /// <summary>Starts the check for the product registered under the given key and prefix.</summary>
        public void Method1(string protKey, string keyPrefix)
        {
        }

        /// <summary>Stops the check.</summary>
        public void Method3()
        {
        }

        /// <summary>Registered.</summary>
        public bool Property3
        {
            get { return false; }
        }

        /// <summary>Activated.</summary>
        public bool Property4
        {
            get { return false; }
        }

        /// <summary>The registration record (InfRec): none.</summary>
        public string Property5
        {
            get { return string.Empty; }
        }

        /// <summary>The registration data (DataPtr): none.</summary>
        public string Property6
        {
            get { return string.Empty; }
        }

        /// <summary>Trial days left.</summary>
        public int Property7
        {
            get { return 0; }
        }
    }
}

/*
 * Holds a read Kennziffer string and four flags about how it was read; each property just stores
 * and returns its field, and nothing here checks or combines them.
 */
namespace ZalnoZo.Helpers.Datatypes
{
    public class KennzifferCallBackHandler
    {
        /// <summary>
        /// Starts as "FFFFFF" rather than empty, so GeleseneKennziffer is never null unless a
        /// caller sets null.
        /// </summary>
        private string geleseneKennziffer = "FFFFFF";

        public string GeleseneKennziffer
        {
            get { return geleseneKennziffer; }
            set { geleseneKennziffer = value; }
        }

        private bool wasDefault = false;

        public bool WasDefault
        {
            get { return wasDefault; }
            set { wasDefault = value; }
        }

        /// <summary>
        /// Unlike the other three flags, this one starts true.
        /// </summary>
        private bool fPMForProjectReadYet = true;

        public bool FPMForProjectReadYet
        {
            get { return fPMForProjectReadYet; }
            set { fPMForProjectReadYet = value; }
        }

        private bool wasFalseFPMKennziffer = false;

        public bool WasFalseFPMKennziffer
        {
            get { return wasFalseFPMKennziffer; }
            set { wasFalseFPMKennziffer = value; }
        }

        private bool changeKennung = false;

        public bool ChangeKennung
        {
            get { return changeKennung; }
            set { changeKennung = value; }
        }

        public KennzifferCallBackHandler()
        {

        }


    }
}

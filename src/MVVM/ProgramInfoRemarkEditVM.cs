/*
 * Holds a remark being edited, cuts it to 200 characters, and keeps a "count/200" counter in step
 * with it for display.
 */
using GalaSoft.MvvmLight;

namespace ProgramInfo.MVVM
{
    public class ProgramInfoRemarkEditVM : ViewModelBase
    {
        string _remark;
        string _remarkLimit;
        public string Remark
        {
            get => _remark; 
            set
            {
                // Longer input keeps only its first 200 characters, so a 250-character paste reads
                // "200/200". A null remark stays null and counts as 0.
                if (value?.Length > 200)
                {
                    _remark= value.Substring(0, 200);
                }
                else
                {
                    _remark= value;
                }
                RemarkLimit = (_remark?.Length ?? 0).ToString();
                RaisePropertyChanged("Remark");
            }
        }


        public string RemarkLimit
        {
            // Only the count is stored and the suffix is added on read, so before any Remark is
            // set this reads "/200".
            get => _remarkLimit + "/200";
            set
            {
                _remarkLimit = value;
                RaisePropertyChanged("RemarkLimit");
            }
        }



    }
    
}

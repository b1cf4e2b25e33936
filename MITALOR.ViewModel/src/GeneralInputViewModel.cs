namespace MITALOR.ViewModel
{
  /// <summary>
  /// View model of the general input control.
  /// </summary>
  public class GeneralInputViewModel : ViewModelBase
  {
    public GeneralInputViewModel()
    {
    }
  }
}

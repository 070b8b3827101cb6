/*
 * Forwards mouse input from the WPF control bar to the shared MainViewModel. Pressing and
 * releasing the left button on the seek slider sets and clears IsDraggingSeekSlider, and a
 * mouse-up anywhere on the control calls SelectContainer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MultiLang
{
  public partial class ControlElement : UserControl
  {
    /// <summary>
    /// ControlElementのクラスの新しいインスタンスを初期化します。
    /// </summary>
    public ControlElement()
    {
      InitializeComponent();
    }

    private void seekSlider_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The cast needs DataContext to be a MainViewModel, which MainFormBase assigns; any other
      // value throws here.
      var viewModel = (MainViewModel)DataContext;
      viewModel.IsDraggingSeekSlider = true;
    }

    private void seekSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      var viewModel = (MainViewModel)DataContext;
      viewModel.IsDraggingSeekSlider = false;
    }

    private void control_MouseUp(object sender, MouseButtonEventArgs e)
    {
      var viewModel = (MainViewModel)DataContext;
      viewModel.SelectContainer();
    }
  }
}

/*
 * Builds two WPF templates in code, each created on first access and then cached in a static
 * field, so every caller gets the same shared instance. FlatButtonTemplate draws a button as a
 * Grid holding a named Border and a centred ContentPresenter. Two property triggers restyle that
 * Border, one on mouse-over and one on press. GainCellTemplate is a single right-aligned TextBlock
 * whose text is bound to a GainText property of the data item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace WpfLibrary.Components
{
    public static class ViewTemplate
    {
        /// <summary>
        /// Lazily builds a Button ControlTemplate that shows only the content until the pointer
        /// hovers over the button or presses it.
        /// </summary>
        public static ControlTemplate FlatButtonTemplate
        {
            get
            {
                if (_flatButtonTemplate == null)
                {
                    // The name "border" lets the trigger setters below reach this element through
                    // TargetName. The 1-pixel border is always present, with a transparent brush,
                    // so the triggers change only its colour and never its size.
                    var BorderFrameworkFactory = new FrameworkElementFactory(typeof(Border));
                    BorderFrameworkFactory.Name = "border";
                    BorderFrameworkFactory.SetValue(Border.BorderThicknessProperty, new Thickness(1));
                    BorderFrameworkFactory.SetValue(Border.BorderBrushProperty, new SolidColorBrush(Colors.Transparent));
                    BorderFrameworkFactory.SetValue(Border.CornerRadiusProperty, new CornerRadius(3));

                    // 容器
                    var ContentPresenterFrameworkFactory = new FrameworkElementFactory(typeof(ContentPresenter));
                    ContentPresenterFrameworkFactory.SetValue(ContentPresenter.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                    ContentPresenterFrameworkFactory.SetValue(ContentPresenter.VerticalAlignmentProperty, VerticalAlignment.Center);
                    ContentPresenterFrameworkFactory.SetValue(ContentPresenter.MarginProperty, new Thickness(4));

                    // 网格
                    var GridFrameworkFactory = new FrameworkElementFactory(typeof(Grid));
                    // Order matters: the Border is added first and the ContentPresenter second, so
                    // the content is drawn on top of the border's background.
                    GridFrameworkFactory.AppendChild(BorderFrameworkFactory);
                    GridFrameworkFactory.AppendChild(ContentPresenterFrameworkFactory);

                    // 触发器，检测鼠标在按钮上方
                    var mouseOverTrigger = new Trigger();
                    // Fires while the pointer is over the templated button and restores the
                    // border's defaults when it leaves.
                    mouseOverTrigger.Property = Button.IsMouseOverProperty;
                    mouseOverTrigger.Value = true;

                    Setter borderSetter = new Setter();
                    borderSetter.TargetName = "border";
                    borderSetter.Property = Border.BorderBrushProperty;
                    borderSetter.Value = new SolidColorBrush(Colors.Gray);
                    mouseOverTrigger.Setters.Add(borderSetter);

                    Setter borderBackGroundSetter = new Setter();
                    borderBackGroundSetter.TargetName = "border";
                    borderBackGroundSetter.Property = Border.BackgroundProperty;
                    // An angle of 90 degrees runs the gradient top to bottom: LightGray at the top
                    // edge fading to Transparent at the bottom.
                    borderBackGroundSetter.Value = new LinearGradientBrush(Colors.LightGray, Colors.Transparent, 90.0);
                    mouseOverTrigger.Setters.Add(borderBackGroundSetter);

                    // A pressed button is also under the pointer, so both triggers are active at
                    // once. Because this trigger is added after the mouse-over one, its setters
                    // win for the same properties. The pressed look is a Gray-to-LightGray
                    // gradient.
                    var pressTrigger = new Trigger();
                    pressTrigger.Property = Button.IsPressedProperty;
                    pressTrigger.Value = true;

                    Setter borderPressSetter = new Setter();
                    borderPressSetter.TargetName = "border";
                    borderPressSetter.Property = Border.BorderBrushProperty;
                    borderPressSetter.Value = new SolidColorBrush(Colors.Gray);
                    pressTrigger.Setters.Add(borderPressSetter);

                    Setter borderPressBackGroundSetter = new Setter();
                    borderPressBackGroundSetter.TargetName = "border";
                    borderPressBackGroundSetter.Property = Border.BackgroundProperty;
                    borderPressBackGroundSetter.Value = new LinearGradientBrush(Colors.Gray, Colors.LightGray, 90.0);
                    pressTrigger.Setters.Add(borderPressBackGroundSetter);

                    // TargetType is Button, so this template fits only Button and its subclasses.
                    _flatButtonTemplate = new ControlTemplate();
                    _flatButtonTemplate.VisualTree = GridFrameworkFactory;
                    _flatButtonTemplate.TargetType = typeof(Button);
                    _flatButtonTemplate.Triggers.Add(mouseOverTrigger);
                    _flatButtonTemplate.Triggers.Add(pressTrigger);
                }
                return _flatButtonTemplate;
            }
        }


        /// <summary>
        /// Lazily builds a cell DataTemplate. Its TextBlock binds Text to GainText on the row's
        /// data item and sets GainTextBrush as the foreground value.
        /// </summary>
        public static DataTemplate GainCellTemplate
        {
            get
            {
                if (_gainCellTemplate == null)
                {
                    var textBlockFrameworkFactory = new FrameworkElementFactory(typeof(TextBlock));
                    textBlockFrameworkFactory.SetBinding(TextBlock.TextProperty, new Binding("GainText"));
                    textBlockFrameworkFactory.SetValue(TextBlock.ForegroundProperty, new Binding("GainTextBrush"));
                    // Long values are cut at a word boundary and end with an ellipsis, not wrapped
                    // or overflowing the cell.
                    textBlockFrameworkFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
                    textBlockFrameworkFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));
                    // Stretch makes the TextBlock fill the cell width, so Right text alignment
                    // puts the value against the cell's right edge. The 2-unit left margin keeps
                    // it off the left edge.
                    textBlockFrameworkFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
                    textBlockFrameworkFactory.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);

                    _gainCellTemplate = new DataTemplate();
                    _gainCellTemplate.VisualTree = textBlockFrameworkFactory;
                    _gainCellTemplate.DataType = typeof(Models.SourceDataModel);
                }
                return _gainCellTemplate;
            }
        }

        /// <summary>
        /// Both fields stay null until their property is first read; after that the same instance
        /// is returned on every read.
        /// </summary>
        private static ControlTemplate _flatButtonTemplate = null;
        private static DataTemplate _gainCellTemplate = null;
    }
}

/*
 * Provides a Xamarin.Forms content view that works as a tappable toggle: a tap flips the Checked
 * bindable property and then runs the bound Command with the new checked state. Each change of
 * Checked restyles the frame, horizontal line and content label. Checked uses a filled look in
 * Color with white text, and unchecked uses a white look with Color text. When turning on, it can
 * also play a short shrink-and-restore animation. Title, Text and Color push their values into
 * named XAML elements through property-changed callbacks, which is why those elements must exist,
 * via InitializeComponent, before any of these properties change.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObraLix.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StateToggleButton : ContentView
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(propertyName: "Command",
                                                                  returnType: typeof(ICommand),
                                                                  declaringType: typeof(StateToggleButton),
                                                                  defaultValue: null,
                                                                  defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(propertyName: "CommandParameter",
                                                                           returnType: typeof(object),
                                                                           declaringType: typeof(StateToggleButton),
                                                                           defaultValue: null,
                                                                           defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Two-way, so a tap that flips Checked also writes back to a bound source.
        /// OnCheckedChanged runs only when the value actually changes, so the initial unchecked
        /// look comes from the XAML until Checked is first changed.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(propertyName: "Checked",
                                                                  returnType: typeof(bool),
                                                                  declaringType: typeof(StateToggleButton),
                                                                  defaultValue: false,
                                                                  defaultBindingMode: BindingMode.TwoWay,
                                                                  propertyChanged: OnCheckedChanged);

        /// <summary>
        /// Only read when Checked has just become true. Turning the toggle off never animates.
        /// </summary>
        public static readonly BindableProperty AnimateProperty = BindableProperty.Create(propertyName: "Animate",
                                                                  returnType: typeof(bool),
                                                                  declaringType: typeof(StateToggleButton),
                                                                  defaultValue: false,
                                                                  defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty CheckedImageProperty = BindableProperty.Create(propertyName: "CheckedImage",
                                                                       returnType: typeof(ImageSource),
                                                                       declaringType: typeof(StateToggleButton), defaultValue: null,
                                                                       defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty UnCheckedImageProperty = BindableProperty.Create(propertyName: "UnCheckedImage",
                                                                         returnType: typeof(ImageSource),
                                                                         declaringType: typeof(StateToggleButton), defaultValue: null,
                                                                         defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Two-way with a callback that copies the value into lblTitle. The empty default does not
        /// invoke the callback, so the label keeps its XAML text until Title is set.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(propertyName: "Title",
                                                                returnType: typeof(string),
                                                                declaringType: typeof(StateToggleButton), defaultValue: "",
                                                                defaultBindingMode: BindingMode.TwoWay,
                                                                propertyChanged: OnTitleChanged);

        public static readonly BindableProperty TextProperty = BindableProperty.Create(propertyName: "Text",
                                                               returnType: typeof(string),
                                                               declaringType: typeof(StateToggleButton), defaultValue: "",
                                                                defaultBindingMode: BindingMode.TwoWay,
                                                                propertyChanged: OnTextChanged);

        /// <summary>
        /// Drives most of the palette: the checked fill, the unchecked text and line, the border
        /// and the title band background.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(propertyName: "Color",
                                                                returnType: typeof(Color),
                                                                declaringType: typeof(StateToggleButton), defaultValue: Color.Black,
                                                                 defaultBindingMode: BindingMode.TwoWay,
                                                                 propertyChanged: OnColorChanged);

        /// <summary>
        /// Backing field for ToogleCommand. It is filled on first access so every later access
        /// returns the same Command instance.
        /// </summary>
        private ICommand _toggleCommand = null;

        public StateToggleButton()
        {
            InitializeComponent();
            // Reading ToogleCommand here creates the cached command, so a tap anywhere on the view
            // runs the toggle logic.
            this.GestureRecognizers.Add(new TapGestureRecognizer { Command = ToogleCommand });
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set { SetValue(CheckedProperty, value); }
        }

        public bool Animate
        {
            get { return (bool)GetValue(AnimateProperty); }
            set { SetValue(AnimateProperty, value); }
        }
        public ImageSource CheckedImage
        {
            get { return (ImageSource)GetValue(CheckedImageProperty); }
            set { SetValue(CheckedImageProperty, value); }
        }

        public ImageSource UnCheckedImage
        {
            get { return (ImageSource)GetValue(UnCheckedImageProperty); }
            set { SetValue(UnCheckedImageProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Flips Checked, then calls the external Command with the new value. SetValue triggers
        /// OnCheckedChanged synchronously, so the restyling is applied before Command runs.
        /// Example: Checked false, tap, Checked becomes true, the frame turns Color, and
        /// Command.Execute(true) is called.
        /// </summary>
        public ICommand ToogleCommand
        {
            get
            {
                return _toggleCommand ?? (_toggleCommand = new Command(() =>
                {
                    if (Checked)
                    {
                        Checked = false;
                    }
                    else
                    {
                        Checked = true;
                    }
                    // With no Command bound, a tap changes only Checked and the visual state.
                    if (Command != null)
                    {
                        Command.Execute(Checked);
                    }
                }));
            }
        }

        /// <summary>
        /// async void lets the animation continue after SetValue returns. Everything before the
        /// first await, all of the restyling, still runs synchronously inside the property set.
        /// </summary>
        private static async void OnCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (StateToggleButton)bindable;
            // Skips restyling when the value goes from non-null to null, as in the other
            // callbacks.
            if (object.Equals(newValue, null) && !object.Equals(oldValue, null))
            {
                return;
            }
            // Reads ctrl.Checked rather than newValue. After the set they hold the same value, so
            // either drives the branch.
            if (ctrl.Checked)
            {
                // Checked look: the background is filled with Color, while the line and content
                // text turn white and the text is bold so it stays visible on the fill.
                ctrl.Frame.BackgroundColor = ctrl.Color;
                ctrl.HorizontalLine.Color = Color.White;
                ctrl.lblContent.TextColor = Color.White;
                ctrl.lblContent.FontAttributes = FontAttributes.Bold;
            }
            else
            {
                // Unchecked look: inverts the checked colours, with a white background and the
                // line and text in Color at normal weight.
                ctrl.Frame.BackgroundColor = Color.White;
                ctrl.HorizontalLine.Color = ctrl.Color;
                ctrl.lblContent.TextColor = ctrl.Color;
                ctrl.lblContent.FontAttributes = FontAttributes.None;
            }
            // Runs only when the toggle turns on with Animate set. It scales to 0.9 over 50 ms,
            // holds for 100 ms, then returns to 1 over 50 ms, about 200 ms in all.
            if (ctrl.Checked && ctrl.Animate)
            {
                await ctrl.ScaleTo(0.9, 50u);
                await Task.Delay(100);
                await ctrl.ScaleTo(1, 50u);
            }
        }

        private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (StateToggleButton)bindable;
            // Ignores a change from a non-null title to null, leaving the previous label text in
            // place.
            if (object.Equals(newValue, null) && !object.Equals(oldValue, null)) return;

            ctrl.lblTitle.Text = (string)newValue;
        }

        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (StateToggleButton)bindable;
            // Same null guard as the title. Otherwise the content label mirrors Text directly.
            if (object.Equals(newValue, null) && !object.Equals(oldValue, null)) return;

            ctrl.lblContent.Text = (string)newValue;
        }

        private static void OnColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (StateToggleButton)bindable;
            // Recolours the border, line and title band immediately. The frame background and
            // content label keep their current colours until Checked next changes and
            // OnCheckedChanged reapplies them with the new Color.
            if (object.Equals(newValue, null) && !object.Equals(oldValue, null)) return;
            ctrl.Border.BackgroundColor = ctrl.Color;
            ctrl.HorizontalLine.Color = ctrl.Color;
            // newValue equals ctrl.Color at this point. The title text is forced white so it reads
            // on the coloured band.
            ctrl.gridTitle.BackgroundColor = (Color)newValue;
            ctrl.lblTitle.TextColor = Color.White;
        }
    }
}

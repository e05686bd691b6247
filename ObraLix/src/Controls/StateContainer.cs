/*
 * Shows the view of the first condition whose Is text equals State's text, and chooses again
 * whenever State changes, the Conditions list changes, or any bindable property of a listed
 * condition changes. The constructor hooks an observable collection, so conditions added later,
 * such as XAML children, are watched and removed ones are released. Matching is an ordinal,
 * case-sensitive string comparison of State.ToString() with Is. With no match Content becomes null
 * and nothing is shown.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using ObraLix.ViewModels.Base;
using Xamarin.Forms;

namespace ObraLix.Controls
{
    /// <summary>
    /// Shows the content of the condition whose Is names the current State. States and
    /// conditions are compared by text, so an enum State matches its member name.
    /// </summary>
    public class StateContainer : ContentView
    {
        /// <summary>
        /// With State unbound, the container shows the condition whose Is equals the text of
        /// ConnectedControlStatus.Normal, since an enum's ToString gives its member name.
        /// </summary>
        public static readonly BindableProperty StateProperty = BindableProperty.Create(
            propertyName: nameof(State),
            returnType: typeof(object),
            declaringType: typeof(StateContainer),
            defaultValue: ConnectedControlStatus.Normal,
            propertyChanged: (bindable, oldValue, newValue) => ((StateContainer)bindable).ChooseContent());

        public StateContainer()
        {
            // Subscribed before Conditions is exposed, so no condition can be added without its
            // PropertyChanged being hooked.
            var conditions = new ObservableCollection<StateCondition>();
            conditions.CollectionChanged += OnConditionsChanged;
            Conditions = conditions;
        }

        public object State
        {
            get => GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        public IList<StateCondition> Conditions { get; }

        private void OnConditionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (StateCondition condition in e.OldItems)
                {
                    condition.PropertyChanged -= OnConditionPropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (StateCondition condition in e.NewItems)
                {
                    condition.PropertyChanged += OnConditionPropertyChanged;
                }
            }
            ChooseContent();
        }

        private void OnConditionPropertyChanged(object sender, PropertyChangedEventArgs e) => ChooseContent();

        private void ChooseContent()
        {
            // Example: State = ConnectedControlStatus.Normal gives "Normal", which matches
            // Is="Normal" but not Is="normal"; a null State matches a condition whose Is was never
            // set.
            var state = State?.ToString();
            View content = null;
            foreach (var condition in Conditions)
            {
                if (condition.Is == state)
                {
                    content = condition.Content;
                    break;
                }
            }
            // Only assigned when the match differs, so re-evaluating with the same result leaves
            // the shown view in place.
            if (Content != content)
            {
                Content = content;
            }
        }
    }

    /// <summary>
    /// One state of a StateContainer: the view shown while the container's State is Is.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class StateCondition : BindableObject
    {
        /// <summary>
        /// Bindable, so a change to Is or Content raises PropertyChanged and makes the owning
        /// container choose again.
        /// </summary>
        public static readonly BindableProperty IsProperty =
            BindableProperty.Create(nameof(Is), typeof(string), typeof(StateCondition), null);

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(StateCondition), null);

        public string Is
        {
            get => (string)GetValue(IsProperty);
            set => SetValue(IsProperty, value);
        }

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
    }
}

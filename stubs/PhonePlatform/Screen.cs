// Stands in for the phone's screen: what the renderers would draw for a page, read as lines of text.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace PhonePlatform
{
    /// <summary>
    /// The lines of text a page shows, walking its views the way the renderers would draw them.
    /// </summary>
    class Screen
    {
        public Screen(Page page)
        {
            if (page != null)
            {
                AddPage(page, true);
            }
        }

        public List<string> Lines { get; } = new List<string>();

        /// <summary>True while a visible activity indicator runs or a page or list is busy.</summary>
        public bool Busy { get; private set; }

        /// <summary>The innermost page shown: through navigation, the flyout's (or MasterDetailPage's) detail and the selected tab.</summary>
        public static Page Visible(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation when navigation.CurrentPage != null:
                    return Visible(navigation.CurrentPage);
                case FlyoutPage flyout when flyout.Detail != null:
                    return Visible(flyout.Detail);
                case TabbedPage tabbed when tabbed.CurrentPage != null:
                    return Visible(tabbed.CurrentPage);
                default:
                    return page;
            }
        }

        void AddPage(Page page, bool withTitle)
        {
            switch (page)
            {
                case NavigationPage navigation when navigation.CurrentPage != null:
                    AddPage(navigation.CurrentPage, true);
                    return;
                case FlyoutPage flyout:
                    AddFlyout(flyout.IsPresented ? flyout.Flyout : null, flyout.Detail);
                    return;
            }
            if (withTitle)
            {
                Add("# " + page.Title);
            }
            if (page.IsBusy)
            {
                Busy = true;
                Add("(busy)");
            }
            if (page is TabbedPage tabbed)
            {
                Add("Tabs: " + string.Join(" | ", tabbed.Children.Select(c => c == tabbed.CurrentPage ? $"[{c.Title}]" : c.Title)));
                if (tabbed.CurrentPage != null)
                {
                    AddPage(tabbed.CurrentPage, false);
                }
                return;
            }
            AddChildren(page);
        }

        void AddFlyout(Page menu, Page detail)
        {
            if (menu != null)
            {
                AddPage(menu, true);
            }
            if (detail != null)
            {
                AddPage(detail, true);
            }
        }

        void AddElement(Element element)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
            {
                return;
            }
            switch (element)
            {
                case Label label:
                    Add(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                    return;
                case Button button:
                    if (!string.IsNullOrEmpty(button.Text))
                    {
                        Add($"[{button.Text}]");
                    }
                    return;
                case Entry entry:
                    Add("Entry: " + InputText(entry.Text, entry.Placeholder, entry.IsPassword));
                    return;
                case SearchBar search:
                    Add("Search: " + InputText(search.Text, search.Placeholder, false));
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        Busy = true;
                        Add("(busy)");
                    }
                    return;
                case ListView list:
                    AddList(list);
                    return;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        Add(string.IsNullOrEmpty(section.Title) ? null : "## " + section.Title);
                        foreach (var cell in section)
                        {
                            AddCell(cell, "- ");
                        }
                    }
                    return;
            }
            AddChildren(element);
        }

        void AddChildren(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                AddElement(child);
            }
        }

        void AddList(ListView list)
        {
            AddHeaderOrFooter(list.Header);
            if (list.IsRefreshing)
            {
                Busy = true;
                Add("(busy)");
            }
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var i = 0; i < items.Count; i++)
                {
                    var group = items.GetGroup(i);
                    AddCell(group.HeaderContent, "## ");
                    foreach (var cell in group)
                    {
                        AddCell(cell, "- ");
                    }
                }
            }
            else
            {
                foreach (var cell in items)
                {
                    AddCell(cell, "- ");
                }
            }
            AddHeaderOrFooter(list.Footer);
        }

        void AddHeaderOrFooter(object content)
        {
            if (content is View view)
            {
                AddElement(view);
            }
            else
            {
                Add(content?.ToString());
            }
        }

        /// <summary>Adds the row's texts, the first after <paramref name="bullet"/> and the rest indented under it.</summary>
        void AddCell(Cell cell, string bullet)
        {
            var start = Lines.Count;
            switch (cell)
            {
                case ViewCell viewCell when viewCell.View != null:
                    AddElement(viewCell.View);
                    break;
                case TextCell textCell:
                    Add(textCell.Text);
                    Add(textCell.Detail);
                    break;
                case SwitchCell switchCell:
                    Add($"{switchCell.Text}: {(switchCell.On ? "on" : "off")}");
                    break;
                case EntryCell entryCell:
                    Add($"{entryCell.Label}: {InputText(entryCell.Text, entryCell.Placeholder, false)}");
                    break;
            }
            for (var i = start; i < Lines.Count; i++)
            {
                Lines[i] = (i == start ? bullet : new string(' ', bullet.Length)) + Lines[i];
            }
        }

        static string InputText(string text, string placeholder, bool isPassword)
        {
            if (string.IsNullOrEmpty(text))
            {
                return $"({placeholder})";
            }
            return isPassword ? new string('•', text.Length) : text;
        }

        /// <summary>Adds each line of the text; nothing for an empty one.</summary>
        void Add(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            Lines.AddRange(text.Replace("\r", string.Empty).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
        }
    }
}

// Stand-in for the Infragistics WPF data tree, which is not served: a plain control with the
// members the project's tree view uses. WPF does not run here, so it is compiled only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    public class XamDataTree : Control
    {
        public static readonly DependencyProperty ActiveDataItemProperty =
            DependencyProperty.Register(nameof(ActiveDataItem), typeof(object), typeof(XamDataTree));

        private XamDataTreeNode activeNode;

        public event EventHandler<ActiveNodeChangedEventArgs> ActiveNodeChanged;

        public object ActiveDataItem
        {
            get => GetValue(ActiveDataItemProperty);
            set => SetValue(ActiveDataItemProperty, value);
        }

        public XamDataTreeNode ActiveNode
        {
            get => activeNode;
            set
            {
                activeNode = value;
                ActiveDataItem = value?.Data;
                ActiveNodeChanged?.Invoke(this, new ActiveNodeChangedEventArgs());
            }
        }

        public IEnumerable<XamDataTreeNode> GetNodesFromItems(object[] items, bool expandAncestors)
        {
            return items.Where(i => i != null).Select(i => new XamDataTreeNode { Data = i }).ToList();
        }
    }

    public class XamDataTreeNode
    {
        public object Data { get; set; }

        public bool IsSelected { get; set; }
    }

    public class ActiveNodeChangedEventArgs : EventArgs
    {
    }
}

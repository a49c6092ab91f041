/*
 * Holds two tree selection helpers. The behavior makes a WPF TreeView's selected item bindable
 * both ways, by copying the tree's selection into a dependency property and selecting the matching
 * container when the property changes, retrying once containers are generated. BindableTreeView,
 * an Infragistics data tree, listens for RefreshMessage and on the UI thread re-reads its active
 * item binding and selects the matching node.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Infragistics.Controls.Menus;
using System;
using System.Linq;
using System.Windows.Interactivity;
using System.Windows.Controls;
using System.Windows;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public class BindableSelectedItemBehavior : Behavior<TreeView>
    {
        /// <summary>
        /// The change callback pushes values set from the view model into the tree.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(BindableSelectedItemBehavior),
                new UIPropertyMetadata(null,
                    OnSelectedItemChanged));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SelectedItemChanged += this.OnTreeViewSelectedItemChanged;
            // Selection set before containers exist is applied once the generator reports they are
            // ready.
            AssociatedObject.ItemContainerGenerator.StatusChanged += ItemContainerGeneratorStatusChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject != null)
            {
                AssociatedObject.SelectedItemChanged -= this.OnTreeViewSelectedItemChanged;
                AssociatedObject.ItemContainerGenerator.StatusChanged -= ItemContainerGeneratorStatusChanged;
            }
        }

        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = sender as BindableSelectedItemBehavior;
            var generator = behavior.AssociatedObject.ItemContainerGenerator;

            // Before generation starts there is no container to select; the status handler applies
            // the value later.
            if (generator.Status == System.Windows.Controls.Primitives.GeneratorStatus.NotStarted)
                return;

            UpdateSelectedItem(generator, e.NewValue);
        }

        /// <summary>
        /// The tree's own generator only holds containers for root items, so a nested item is not
        /// found and nothing changes. A null item leaves the current selection as it is.
        /// </summary>
        private static void UpdateSelectedItem(ItemContainerGenerator generator, object item)
        {
            if (item == null)
                return;

            var tvi = generator.ContainerFromItem(item) as DependencyObject;
            if (tvi != null) tvi.SetValue(TreeViewItem.IsSelectedProperty, true);
        }

        /// <summary>
        /// Writing the property runs OnSelectedItemChanged, which sets IsSelected on a container
        /// that is already selected, so no further change follows.
        /// </summary>
        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SelectedItem = e.NewValue;
        }

        void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {
            var generator = AssociatedObject.ItemContainerGenerator;
            if (generator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                UpdateSelectedItem(generator, this.SelectedItem);
        }
    }

    public class BindableTreeView : XamDataTree
    {
        public BindableTreeView()
        {
            // The messenger registration lets any sender request a refresh without holding a
            // reference to this tree.
            ActiveNodeChanged += BindableTreeView_ActiveNodeChanged;
            Messenger.Default.Register<RefreshMessage>(this,
                (action) => MessengerRefresh());
        }

        /// <summary>
        /// The message may arrive on any thread, so the refresh is queued on the UI dispatcher;
        /// DispatcherHelper must have been initialized for UIDispatcher to be set.
        /// </summary>
        private void MessengerRefresh()
        {
            Action refresh = () =>
            {
                RefreshBinding();
                RefreshActiveNode();
            };
            
            //  go to UI Thread
            DispatcherHelper.UIDispatcher.BeginInvoke(refresh);
        }

        private void RefreshBinding()
        {
            // UpdateTarget reads the bound source value back into ActiveDataItem, so the later
            // node lookup uses the view model's current item.
            var binding = GetBindingExpression(ActiveDataItemProperty);
            if (binding != null)
                binding.UpdateTarget();
        }

        private void RefreshActiveNode()
        {
            // If no node matches the active item, selection and active node are left unchanged.
            var node = GetNodesFromItems(new[] { ActiveDataItem }, true).FirstOrDefault();
            if (node != null)
            {
                node.IsSelected = true;
                ActiveNode = node;
            }
        }

        private void BindableTreeView_ActiveNodeChanged(object sender, ActiveNodeChangedEventArgs e)
        {
            RefreshBinding();
        }
    }
}

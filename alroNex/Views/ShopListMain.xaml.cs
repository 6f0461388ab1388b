/*
 * Drives a shopping-list page that loads saved lists once, lets the user add, save and delete
 * lists, and shows a chosen list's text as a checklist in a popup. The selection, tap and
 * popup-close handlers share the listchange flag. That flag decides whether the checklist is
 * rebuilt from the list's newline-separated Items text or reopened as it is. The checkbox handler
 * keeps the view model's ItemCount in step with ticked boxes, and both rebuilding and closing the
 * checklist reset that count to zero. Most handlers catch exceptions and show a generic error
 * alert.
 */
using System;
using System.Linq;
using alroNex.Models;
using alroNex.Views;
using alroNex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopListMain : ContentPage
    {
        /// <summary>
        /// Starts false, so until a list is selected, tapped or the popup is closed, the start
        /// button can only reopen the popup and never builds a checklist.
        /// </summary>
        bool listchange;
        ShopListVM viewModel;
        /// <summary>
        /// Set after the first load so store data is fetched on the first appearance only, not each
        /// time the user returns to this page.
        /// </summary>
        bool updateflag;

        public ShopListMain()
        {
            InitializeComponent();
            // The same view model instance serves as the binding context and as the field every
            // handler reads, so changes made here show up in the bound views.
            BindingContext = viewModel = new ShopListVM();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // If Execute throws, updateflag stays false and the next appearance tries the load
                // again.
                if (!updateflag)
                {
                    viewModel.GetStoreDataCommand.Execute(null);
                    updateflag = true;
                }
            }
            catch (Exception)
            {
                // OnAppearing is synchronous, so the alert is started without being awaited.
                DisplayAlert("Message", "Error. Try again", "OK");
            }        
        }
        private async void btnNewList_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Caps the page at five lists: with four saved lists the new-list popup opens,
                // while with five the limit alert shows instead.
                if (viewModel.ListShopList2.Count() < 5)
                {
                    popupbarnewlist.Show(false);
                }
                else
                {
                    await DisplayAlert("Message", "Only 5 shopping list are allowed. Delete one and try again.", "OK");
                }
            }            
            catch (Exception)
            {
                await DisplayAlert("Message", "Error. Try again", "OK");                
            }
        }
        internal async void btnsavelist_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Both the nickname and the items text must contain non-whitespace characters;
                // otherwise nothing is saved and the user is asked for the missing input.
                if (!string.IsNullOrWhiteSpace(viewModel.SelectedShopListNew2.ListNickName) && !string.IsNullOrWhiteSpace(viewModel.SelectedShopListNew2.Items))
                {
                    // The list is refreshed and confirmed only when SaveShopList returns true; a
                    // false result ends silently with no message.
                    if (await viewModel.SaveShopList())
                    {
                        await viewModel.RefreshHistList();
                        await DisplayAlert("Message", "List saved", "OK");                        
                    }
                }
                else
                {
                    await DisplayAlert("Message", "Enter the required information.", "OK");
                }
            }
            catch(Exception ex)
            {
                ex = null;
                await DisplayAlert("Message", "Error. Try again", "OK");                
            }
        }
        private void Btnstartlist_Clicked(object sender, EventArgs e)
        {
            try
            {
                // listchange is raised by a selection change and cleared once the checklist is
                // built, so the items are re-parsed only after a different list is chosen or the
                // checklist was closed; otherwise the popup reopens with the existing check states.
                if (listchange)
                {
                    if (viewModel.SelectedShopList2 != null && !string.IsNullOrWhiteSpace(viewModel.SelectedShopList2.Items))
                    {
                        // Example: "milk\n\neggs\n" splits into four pieces, and the blank ones
                        // are skipped below, so the checklist holds milk and eggs and Itemcount
                        // becomes 2.
                        string[] items = viewModel.SelectedShopList2.Items.Split('\n');
                        if (items != null && items.Count() > 0)
                        {
                            // The ticked count is cleared in the same step that replaces the
                            // collection, so counting starts from zero for the new items.
                            viewModel.ItemCount = 0;
                            viewModel.ListCheckItems = new System.Collections.ObjectModel.ObservableCollection<CheckItem>();
                            foreach (string item in items)
                            {
                                if (!string.IsNullOrWhiteSpace(item))
                                {
                                    var newItem = new CheckItem();
                                    newItem.Name = item;
                                    viewModel.ListCheckItems.Add(newItem);
                                }
                            }
                            // Records how many non-blank lines became checklist items; blank lines
                            // are not counted.
                            viewModel.SelectedShopList2.Itemcount = viewModel.ListCheckItems.Count;
                            // Clearing the flag means the next press of the start button only
                            // reopens this checklist until another selection, tap or close sets
                            // the flag again.
                            listchange = false;
                            popupbarchecklist.Show(false);
                        }
                    }
                }
                else if(!listchange && viewModel.SelectedShopList2 != null)
                {
                    popupbarchecklist.Show(false);
                }

            }
            catch (Exception)
            {
                DisplayAlert("Alert", "Error. Try again.", "Ok");
            }

        }
        internal void Editor_Completed(object sender, EventArgs e)
        {
            
        }
        private void SfCheckBox_StateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            try
            {
                // A null state leaves the count untouched. Ticking adds one, and unticking
                // subtracts one only while the count is above zero, so it never goes negative.
                // Example: tick two boxes and untick one, and the count goes 0, 1, 2, 1.
                if (e.IsChecked.HasValue)
                {
                    if (e.IsChecked.Value)
                    {
                        if (viewModel.ItemCount >= 0)
                        {
                            viewModel.ItemCount++;
                        }
                    }
                }
                if (e.IsChecked.HasValue)
                {
                    if ((!e.IsChecked.Value) && (viewModel.ItemCount > 0))
                    {
                        viewModel.ItemCount--;
                    }
                }
            }
            catch (Exception)
            {
                DisplayAlert("Message", "Error. Try again", "OK");
            }
        }

        private void listvShoplst_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // A selection only marks the list for rebuilding; the checklist itself is built later,
            // when the start button is pressed.
            listchange = true;
        }
        internal async void btnDelOrder_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing is removed unless the user answers Yes.
                bool answer = await DisplayAlert("Question?", "The list will be removed permanently. Do you want to proceed?", "Yes", "No");
                if (answer)
                {
                    // The checklist popup is closed first so that it is not left showing the list
                    // being deleted.
                    if (popupbarchecklist.IsOpen)
                    {
                        popupbarchecklist.Dismiss();
                    }
                    // A selected list that lacks either PartitionKey or RowKey gets the same
                    // select-first message as having no selection.
                    if (viewModel.SelectedShopList2 != null && !string.IsNullOrWhiteSpace(viewModel.SelectedShopList2.PartitionKey) && !string.IsNullOrWhiteSpace(viewModel.SelectedShopList2.RowKey))
                    {
                        // The list is refreshed and the user is told only when DeleteShopList
                        // returns true.
                        if (await viewModel.DeleteShopList())
                        {
                            await viewModel.RefreshHistList();
                            await DisplayAlert("Message", "List deleted", "OK");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Message", "Select a list first, then click on delete", "OK");
                    }
                }
                
            }
            catch (Exception)
            {
                await DisplayAlert("Message", "Error. Try again", "OK");                
            }
        }
        private void popupbarchecklist_Closed(object sender, EventArgs e)
        {
            // Closing the checklist sets the ticked count back to zero and marks the list for a
            // rebuild, so reopening it starts with no box ticked as well.
            viewModel.ItemCount = 0;
            listchange = true;
        }

        private void listvShoplst2_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Setting the flag here means every tap rebuilds the checklist from the list's text
            // instead of reopening the previous one.
            listchange = true;
            ShopList2 shopping = e.Item as ShopList2;
            try
            {
                if (listchange)
                {
                    // The tapped item becomes the selection only when nothing is selected yet. If
                    // another list is already selected, the checklist is built from that
                    // selection.
                    if (viewModel.SelectedShopList2 == null && shopping != null)
                    {
                        viewModel.SelectedShopList2 = shopping;
                    }
                    if (viewModel.SelectedShopList2 != null && !string.IsNullOrWhiteSpace(viewModel.SelectedShopList2.Items))
                    {
                        string[] items = viewModel.SelectedShopList2.Items.Split('\n');
                        if (items != null && items.Count() > 0)
                        {
                            viewModel.ItemCount = 0;
                            viewModel.ListCheckItems = new System.Collections.ObjectModel.ObservableCollection<CheckItem>();
                            foreach (string item in items)
                            {
                                if (!string.IsNullOrWhiteSpace(item))
                                {
                                    var newItem = new CheckItem();
                                    newItem.Name = item;
                                    viewModel.ListCheckItems.Add(newItem);
                                }
                            }
                            viewModel.SelectedShopList2.Itemcount = viewModel.ListCheckItems.Count;
                            listchange = false;
                            popupbarchecklist.Show(false);
                        }
                    }
                }
                else if (!listchange && viewModel.SelectedShopList2 != null)
                {
                    popupbarchecklist.Show(false);
                }
            }
            catch (Exception)
            {
                DisplayAlert("Alert", "Error. Try again.", "Ok");
            }
        }
    }
}

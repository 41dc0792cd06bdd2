using System;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Helpers
{
    /// <summary>
    /// Lets a row be swiped away to either side and never dragged; the swiped row's position goes
    /// to the action set by the list's BindTo.
    /// </summary>
    internal sealed class SwipeToDismissCallback : ItemTouchHelper.Callback
    {
        private Action<int> _itemSwipedAction;

        public void SetItemSwipedAction(Action<int> itemSwipedAction)
        {
            _itemSwipedAction = itemSwipedAction;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            return MakeMovementFlags(0, ItemTouchHelper.Left | ItemTouchHelper.Right);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        /// <summary>
        /// Before an action is set, a swipe does nothing.
        /// </summary>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            _itemSwipedAction?.Invoke(viewHolder.AdapterPosition);
        }
    }
}

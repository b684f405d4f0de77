namespace GalveRen.GUI
{
    /// <summary>
    /// A page of the main window's content panel.
    /// </summary>
    interface IMainContent
    {
        /// <summary>
        /// Called each time the page is shown.
        /// </summary>
        void Loading();

        /// <summary>
        /// Called before the page is left; false keeps it on screen.
        /// </summary>
        bool Unload();
    }
}

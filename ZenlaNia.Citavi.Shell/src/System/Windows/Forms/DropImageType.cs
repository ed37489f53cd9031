namespace System.Windows.Forms
{
    /// <summary>
    /// Specifies drag-and-drop operations that are reflected by the drag images
    /// and drop descriptions.
    /// </summary>
    public enum DropImageType
    {
        /// <summary>
        /// There is no valid drop target.
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// The drop target does not accept data.
        /// </summary>
        None = DragDropEffects.None,

        /// <summary>
        /// The drop target creates a copy of the source data.
        /// </summary>
        Copy = DragDropEffects.Copy,

        /// <summary>
        /// The drop target moves the data.
        /// </summary>
        Move = DragDropEffects.Move,

        /// <summary>
        /// The drop target links to the source data.
        /// </summary>
        Link = DragDropEffects.Link,

        /// <summary>
        /// The list should rearrange items
        /// </summary>
        Label = DragDropEffects.Move | DragDropEffects.Link,

        /// <summary>
        /// An unknown drag-and-drop operation is occurring. The drop target in this situation has not defined a valid image for this drag-and-drop operation.
        /// </summary>
        Warning =  Label | Copy
    }
}

/*
 * Handler signature for the category merge event, carrying MergeCategoriesEventArgs.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public delegate void MergeCategoriesEventHandler( object sender, MergeCategoriesEventArgs e );
}

// Stand-in for the framework's text box web control (SuperMap.RealEstate.Web.UI.WebControls.TextBoxEx);
// outside a page the files use it only to hand a text (an access token) around.
namespace SuperMap.RealEstate.Web.UI.WebControls
{
    public class TextBoxEx
    {
        public string Text { get; set; }
    }
}

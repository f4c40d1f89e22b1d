/*
 * Holds a tag name plus three nullable integers: Id, Count and IskeyWord.
 */
namespace AlsaRen.Common.Model
{
    public class CommentTag
    {
        public int? Id { get; set; }

        public string TagName { get; set; }

        public int? Count { get; set; }
        public int? IskeyWord { get; set; }
    }
}

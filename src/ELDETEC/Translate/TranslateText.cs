/*
 * Pairs a jp and an eng string, both set by the constructor.
 */
namespace ELDETEC.Translate
{
	public class TranslateText
	{
		public string jp;
		public string eng;


		public TranslateText(string jp_, string eng_)
		{
			jp = jp_;
			eng = eng_;
		}
	}
}

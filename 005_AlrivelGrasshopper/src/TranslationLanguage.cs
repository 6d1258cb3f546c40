/*
 * Lists the languages a translation service can offer.
 */
namespace Alrivel.Grasshopper
{
	/// <summary>
	/// AutoDetect has value 0 and is therefore the default; the control and LeoTranslationService
	/// treat it specially. Values follow declaration order.
	/// </summary>
	public enum TranslationLanguage
	{
		AutoDetect,
        English,
	 	German,
		French,
	 	Italian,
	 	Spanish,
	 	Arabic,
        Bulgarian,
        Catalan,
		Chinese,
		ChineseSimplified,
		ChineseTraditional,
        Croatian,
        Czech,
        Danish,
		Dutch,
        Estonian,
        Filipino,
        Finnish,
        Galacian,
		Greek,
		Hebrew,
        Hindi,
        Hungarian,
        Indonesian,
		Japanese,
		Korean,
		Latvian,
		Lithuanian,
		Maltese,
        Norwegian,
	 	Polish,
	 	Portugese,
		Romanian,
		Russian,
		Serbian,
        Slovak,
        Slovenian,
		Swedish,
		Thai,
		Turkish,
		Ukranian,
		Vietnamese,
    }
}

/*
 * Lists the languages that recognition can be set to, with one member per language or script
 * variant, and tags each member with a System.ComponentModel Description that holds a readable
 * label. The label and the member name are separate strings, so code that shows a language and
 * code that stores or parses it by name can see different text for the same value. No member has
 * an explicit number, so each takes an implicit integer value counted from zero in declaration
 * order, and its position in the list is also its numeric value.
 */
using System.ComponentModel;

namespace MivaVan.Engine
{
    /// <summary>
    /// Defines the Enumerated Type "OCRLanguage" with the supported recognition languages
    /// </summary>
    public enum OCRLanguage
    {
        /// <summary>
        /// Abkhaz is first and so has the value 0, and each later member is one higher than the one
        /// above it; inserting, removing or reordering a member renumbers every member below it,
        /// which changes what any stored integer or cast value maps to.
        /// </summary>
        [Description("Abkhaz")]
        Abkhaz,
        [Description("Adyghe")]
        Adyghe,
        [Description("Afrikaans")]
        Afrikaans,
        [Description("Agul")]
        Agul,
        [Description("Albanian")]
        Albanian,
        /// <summary>
        /// The member name and its label differ here ("Altaic" against "Altai"), as they also do
        /// for Awar, Bangla, Faeroese, Sioux, Tinpo and Visayan, so a lookup by text must match
        /// either Enum names or Description strings, because the two will not agree for these
        /// entries.
        /// </summary>
        [Description("Altai")]
        Altaic,
        /// <summary>
        /// Arabic is the only Arabic member, and its label names a single regional form.
        /// </summary>
        [Description("Arabic (Saudi Arabia)")]
        Arabic,
        /// <summary>
        /// The three Armenian forms are distinct values (7, 8 and 9), not aliases, so each must be
        /// handled on its own wherever languages are switched on.
        /// </summary>
        [Description("Armenian (Eastern)")]
        ArmenianEastern,
        [Description("Armenian (Grabar)")]
        ArmenianGrabar,
        [Description("Armenian (Western)")]
        ArmenianWestern,
        [Description("Avar")]
        Awar,
        [Description("Aymara")]
        Aymara,
        [Description("Azeri (Cyrillic)")]
        AzeriCyrillic,
        [Description("Azeri (Latin)")]
        AzeriLatin,
        [Description("Bengali")]
        Bangla,
        [Description("Bashkir")]
        Bashkir,
        [Description("Basque")]
        Basque,
        [Description("Bemba")]
        Bemba,
        [Description("Blackfoot")]
        Blackfoot,
        [Description("Breton")]
        Breton,
        [Description("Bugotu")]
        Bugotu,
        [Description("Bulgarian")]
        Bulgarian,
        [Description("Burmese")]
        Burmese,
        [Description("Buryat")]
        Buryat,
        /// <summary>
        /// Belarusian comes after Buryat rather than in label order, so the list is not strictly
        /// alphabetical by label, and any display that needs sorted names has to sort the labels
        /// itself.
        /// </summary>
        [Description("Belarusian")]
        Belarusian,
        [Description("Catalan")]
        Catalan,
        [Description("Chamorro")]
        Chamorro,
        [Description("Chechen")]
        Chechen,
        [Description("Chinese Simplified")]
        ChinesePRC,
        [Description("Chinese Traditional")]
        ChineseTaiwan,
        [Description("Chukchee")]
        Chukcha,
        [Description("Chuvash")]
        Chuvash,
        [Description("Corsican")]
        Corsican,
        [Description("Crimean Tatar")]
        CrimeanTatar,
        [Description("Croatian")]
        Croatian,
        [Description("Crow")]
        Crow,
        [Description("Czech")]
        Czech,
        [Description("Danish")]
        Danish,
        [Description("Dargwa")]
        Dargwa,
        [Description("Dungan")]
        Dungan,
        [Description("Dutch")]
        Dutch,
        /// <summary>
        /// English has the value 41, because 41 members are declared above it and counting starts
        /// at zero; the value of any member is found the same way, from its position.
        /// </summary>
        [Description("English")]
        English,
        [Description("Eskimo (Cyrillic)")]
        EskimoCyrillic,
        [Description("Eskimo (Latin)")]
        EskimoLatin,
        [Description("Estonian")]
        Estonian,
        [Description("Even")]
        Even,
        [Description("Evenki")]
        Evenki,
        [Description("Faroese")]
        Faeroese,
        [Description("Farsi")]
        Farsi,
        [Description("Fijian")]
        Fijian,
        [Description("Finnish")]
        Finnish,
        /// <summary>
        /// DutchBelgian sits after Finnish, away from Dutch, and moving it next to Dutch would
        /// shift the values of every member between the two positions.
        /// </summary>
        [Description("Dutch (Belgian)")]
        DutchBelgian,
        [Description("French")]
        French,
        [Description("Frisian")]
        Frisian,
        [Description("Friulian")]
        Friulian,
        [Description("Scottish Gaelic")]
        GaelicScottish,
        [Description("Gagauz")]
        Gagauz,
        [Description("Galician")]
        Galician,
        [Description("Ganda")]
        Ganda,
        /// <summary>
        /// German and GermanNewSpelling (values 57 and 58) are separate members with separate
        /// labels, so a choice of one does not imply the other.
        /// </summary>
        [Description("German")]
        German,
        [Description("German (New Spelling)")]
        GermanNewSpelling,
        [Description("German (Luxembourg)")]
        GermanLuxembourg,
        [Description("Greek")]
        Greek,
        [Description("Guarani")]
        Guarani,
        [Description("Hani")]
        Hani,
        [Description("Hausa")]
        Hausa,
        [Description("Hawaiian")]
        Hawaiian,
        [Description("Hebrew")]
        Hebrew,
        [Description("Hungarian")]
        Hungarian,
        [Description("Icelandic")]
        Icelandic,
        [Description("Indonesian")]
        Indonesian,
        [Description("Ingush")]
        Ingush,
        [Description("Irish")]
        Irish,
        [Description("Italian")]
        Italian,
        [Description("Japanese")]
        Japanese,
        [Description("Kabardian")]
        Kabardian,
        [Description("Kalmyk")]
        Kalmyk,
        [Description("Karachay-balkar")]
        KarachayBalkar,
        [Description("Karakalpak")]
        Karakalpak,
        [Description("Kashubian")]
        Kasub,
        [Description("Kawa")]
        Kawa,
        [Description("Kazakh")]
        Kazakh,
        [Description("Khakass")]
        Khakas,
        [Description("Khanty")]
        Khanty,
        [Description("Kikuyu")]
        Kikuyu,
        [Description("Kirghiz")]
        Kirgiz,
        [Description("Kongo")]
        Kongo,
        [Description("Korean")]
        Korean,
        [Description("Koryak")]
        Koryak,
        [Description("Kpelle")]
        Kpelle,
        [Description("Kumyk")]
        Kumyk,
        [Description("Kurdish")]
        Kurdish,
        [Description("Lak")]
        Lak,
        /// <summary>
        /// The label adds "Sami" to the member name, so a search by label for "Sami" finds this
        /// entry, while a search by name does not.
        /// </summary>
        [Description("Sami (Lappish)")]
        Lappish,
        [Description("Latin")]
        Latin,
        [Description("Latvian")]
        Latvian,
        [Description("Latvian Gothic")]
        LatvianGothic,
        [Description("Lezgi")]
        Lezgin,
        [Description("Lithuanian")]
        Lithuanian,
        [Description("Luba")]
        Luba,
        [Description("Macedonian")]
        Macedonian,
        [Description("Malagasy")]
        Malagasy,
        [Description("Malay (Malaysian)")]
        Malay,
        [Description("Malinke")]
        Malinke,
        [Description("Maltese")]
        Maltese,
        [Description("Mansi")]
        Mansi,
        [Description("Maori")]
        Maori,
        [Description("Mari")]
        Mari,
        [Description("Maya")]
        Maya,
        [Description("Miao")]
        Miao,
        [Description("Minangkabau")]
        Minankabaw,
        [Description("Mohawk")]
        Mohawk,
        [Description("Romanian (Moldova)")]
        RomanianMoldavia,
        [Description("Mongol")]
        Mongol,
        [Description("Mordvin")]
        Mordvin,
        [Description("Nahuatl")]
        Nahuatl,
        [Description("Nenets")]
        Nenets,
        [Description("Nivkh")]
        Nivkh,
        [Description("Nogay")]
        Nogay,
        /// <summary>
        /// NorwegianBokmal and NorwegianNynorsk are two distinct values, and the plain Norwegian
        /// member declared at the end of the list is a third one.
        /// </summary>
        [Description("Norwegian (Bokmal)")]
        NorwegianBokmal,
        [Description("Norwegian (Nynorsk)")]
        NorwegianNynorsk,
        [Description("Nyanja")]
        Nyanja,
        [Description("Ojibway")]
        Ojibway,
        [Description("Old Slavonic")]
        OldSlavonic,
        [Description("Old English")]
        OldEnglish,
        [Description("Old French")]
        OldFrench,
        [Description("Old German")]
        OldGerman,
        [Description("Old Italian")]
        OldItalian,
        [Description("Old Spanish")]
        OldSpanish,
        [Description("Ossetian")]
        Ossetic,
        [Description("Papiamento")]
        Papiamento,
        [Description("Tok Pisin")]
        PidginEnglish,
        [Description("Polish")]
        Polish,
        [Description("Portuguese")]
        PortugueseStandard,
        [Description("Portuguese (Brazilian)")]
        PortugueseBrazilian,
        [Description("Occitan")]
        Provencal,
        [Description("Quechua (Bolivia)")]
        Quechua,
        [Description("Rhaeto-Romanic")]
        RhaetoRomanic,
        [Description("Romanian")]
        Romanian,
        [Description("Romany")]
        Romany,
        [Description("Rwanda")]
        Ruanda,
        [Description("Rundi")]
        Rundi,
        /// <summary>
        /// RussianOldSpelling comes before Russian in the list, and RussianWithAccent is appended
        /// near the end, so the three Russian variants have the values 142, 143 and 191.
        /// </summary>
        [Description("Russian (Old Spelling)")]
        RussianOldSpelling,
        [Description("Russian")]
        Russian,
        [Description("Samoan")]
        Samoan,
        [Description("Selkup")]
        Selkup,
        [Description("Serbian (Cyrillic)")]
        SerbianCyrillic,
        [Description("Serbian (Latin)")]
        SerbianLatin,
        [Description("Shona")]
        Shona,
        [Description("Dakota")]
        Sioux,
        [Description("Slovak")]
        Slovak,
        [Description("Slovenian")]
        Slovenian,
        [Description("Somali")]
        Somali,
        [Description("Sorbian")]
        Sorbian,
        [Description("Sotho")]
        Sotho,
        [Description("Spanish")]
        Spanish,
        [Description("Sunda")]
        Sunda,
        [Description("Swahili")]
        Swahili,
        [Description("Swazi")]
        Swazi,
        [Description("Swedish")]
        Swedish,
        [Description("Tabasaran")]
        Tabassaran,
        [Description("Tagalog")]
        Tagalog,
        [Description("Tahitian")]
        Tahitian,
        [Description("Tajik")]
        Tajik,
        [Description("Tatar")]
        Tatar,
        [Description("Thai")]
        Thai,
        [Description("Jingpo")]
        Tinpo,
        [Description("Tongan")]
        Tongan,
        [Description("Tswana")]
        Tswana,
        [Description("Tun")]
        Tun,
        [Description("Turkish")]
        Turkish,
        /// <summary>
        /// Turkmen has a Cyrillic label while its Latin counterpart has a suffixed name, so here
        /// the unsuffixed name means the Cyrillic form, unlike the Uzbek and Uighur pairs, which
        /// name both scripts.
        /// </summary>
        [Description("Turkmen (Cyrillic)")]
        Turkmen,
        [Description("Turkmen (Latin)")]
        TurkmenLatin,
        [Description("Tuvinian")]
        Tuvin,
        [Description("Udmurt")]
        Udmurt,
        [Description("Uighur (Cyrillic)")]
        UighurCyrillic,
        [Description("Uighur (Latin)")]
        UighurLatin,
        [Description("Ukrainian")]
        Ukrainian,
        [Description("Uzbek (Cyrillic)")]
        UzbekCyrillic,
        [Description("Uzbek (Latin)")]
        UzbekLatin,
        [Description("Cebuano")]
        Visayan,
        [Description("Vietnamese")]
        Vietnamese,
        [Description("Welsh")]
        Welsh,
        [Description("Wolof")]
        Wolof,
        [Description("Xhosa")]
        Xhosa,
        [Description("Yakut")]
        Yakut,
        [Description("Yiddish")]
        Yiddish,
        [Description("Zapotec")]
        Zapotec,
        [Description("Zulu")]
        Zulu,
        /// <summary>
        /// JapaneseModern, KoreanHangul, RussianWithAccent and Norwegian are appended after Zulu
        /// (value 188) instead of beside the related languages; members added at the end leave the
        /// values of all earlier members unchanged.
        /// </summary>
        [Description("Japanese (Modern)")]
        JapaneseModern,
        [Description("Korean (Hangul)")]
        KoreanHangul,
        [Description("Russian with accent")]
        RussianWithAccent,
        /// <summary>
        /// Norwegian is the last member, with the value 192, which makes 193 values in all; it is
        /// separate from NorwegianBokmal and NorwegianNynorsk and is not an alias of either.
        /// </summary>
        [Description("Norwegian")]
        Norwegian
    }
}

/*
 * Fills a list with up to 16 practice words for a spelling test, chosen by the test's ord. Each
 * method holds one fixed word list per ord value; it splits the chosen list, appends the words to
 * result, shuffles the whole list with Randomizer.ShuffleList, and then cuts it from the end down
 * to 16 entries. An ord with no list leaves words empty, and splitting an empty string yields one
 * empty entry, so a single empty word is added.
 */
using ralvono;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PolishOrtographyLessons
{
    internal static void AddWordsWitU(IList<string> result, Test test)
    {
        // An ord outside "0" to "5" keeps this empty string.
        string words = string.Empty;
        if ("0".Equals(test.ord))
        {
            words = "kula nuta król góra ucho pióro bóbr buty miód mur głód nauka łódka uroda kaktus półka bóg misiu zuch królik mróz ruch kuter pusty";
        }
        if ("1".Equals(test.ord))
        {
            words = "głupi napój maluch powóz biuro stół skóra usta mózg kura ołówek gruby pokój bluszcz róg ogórek lustro uwaga ósemka spódnica ogród duch głuchy umysł";
        }
        if ("2".Equals(test.ord))
        {
            words = "krótki lupa maruda żarówka muzeum jaskółka zespół dmuchać który paluch naprzód kukułka kremówka bukiet ołówek bluzka kółko usmiech żółw biurko wróbel kapelusz trójka dziupla";
        }
        if ("3".Equals(test.ord))
        {
            words = "nóż wulkan królewna pudełko wiewiórka komputer główny upadek kosciół babunia stróż chudy wróżka córka trudno pułapka borówka brzydula bródka opiekun kłótnia róża ulica kózka";
        }
        if ("4".Equals(test.ord))
        {
            words = "kruchy motorówka lalunia kreskówka dzidziuś ziółko cukier kufel podróż zerówka rurka króciutki jaguar wójt tchórz upał pomału rysunek kuje żuje psuje papuga sznur górnik równo pagórek spóźnienie szczegół włóczka";
        }
        if ("5".Equals(test.ord))
        {
            words = "budulec słój sciółka puchacz płótno wystrój nabój tupot wybuch kluski długopis rózga mnóstwo powróz kostium leciutki dróżka dachówka prócz chór klódka póty przepiórka próżny czółno sójka fujarka kubel rachunek matula kożuch pruje snuje wilczur";
        }
        // Words are separated by single spaces here. result is not cleared first, so any items it
        // already holds are shuffled and trimmed together with the new ones.
        foreach (String word in words.Split(' '))
        {
            result.Add(word);
        }
        Randomizer.ShuffleList(ref result);
        // Only the first 16 shuffled words stay; for example, the ord "0" list has 24 words, of
        // which 16 random ones are kept.
        while (result.Count>16)
        {
            result.RemoveAt(result.Count - 1);
        }
    }

    internal static void AddWordsWithAOnEEn(IList<string> result, Test test)
    {
        // Ord values "0" to "6" have lists here; entries are separated by hyphens so that two-word
        // entries such as "daj dzieciom" stay whole.
        string words = string.Empty;
        if ("0".Equals(test.ord))
        {
            words = "ząb-pętla-pączek-trąba-bąbel-mięso-piątek-zakręt-kredens-dentysta-pensja-konduktor-stempel-poniedziałek-konto-daj dzieciom";
        }
        if ("1".Equals(test.ord))
        {
            words = "zwierzątko-nową-imię-wątroba-jęczmień-sęk-korkociąg-węch-plomba-dentystyczny-klomb-kompot-pomidor-senny-tenis-tempo-daj pieskom";
        }
        if ("2".Equals(test.ord))
        {
            words = "dębowy-pęczek-kulę-kąt-lęk-są-trójkąt-pieniądze-stomatolog-kąpielisko-tron-talent-tamtym kotom-tą wanną-tamtym wannom-daj owcom";
        }
        if ("3".Equals(test.ord))
        {
            words = "mięta-kątomierz-prąd-zapamiętam-zaczęliśmy-męczyć-wątroba-będzie-koncert-wanienka-wapienny-pomnik-wędka-posyp solą-skomplikowany-tym wilkom";
        }
        if ("4".Equals(test.ord))
        {
            words = "strączek-gorące-prosię-kurczę-urządzenie-tępy-piątka-sędzia-utalentowany-koronka-słonko-blondynka-pompa-kontynent-genetyka-pendolino";
        }
        if ("5".Equals(test.ord))
        {
            words = "pociąg-pragnął-mówiąc-zwinięty-kochająca-odpocząć-kolęda-cieląt-długą-pokarzę-elektron-bomba-blondyn-kontur-pentliczek-tą farbą-tą drogą-tym oczom";
        }
        if ("6".Equals(test.ord))
        {
            words = "szczęście-nieszczęście-kąpiel-więcej-klęczeć-zęby-ręka-gąszcz-dwóm oknom-drzemka-benzyna-sensacja-kombinacja-temperatura-konkurencja-konstrukcja";
        }


        foreach (String word in words.Split('-'))
        {
            result.Add(word);
        }
        Randomizer.ShuffleList(ref result);
        // The ord "4" list has exactly 16 entries, so when result starts empty all of them stay,
        // only reordered.
        while (result.Count > 16)
        {
            result.RemoveAt(result.Count - 1);
        }
    }
}

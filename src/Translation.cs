/*
 * Maps GUID-style string keys to display text for menus, help pages, statistics, course names and
 * achievement descriptions. The constructor fills the table only for Danish. For every other
 * language the table stays empty and each lookup returns null, so callers must handle null. Keys
 * are stored in upper case, and lookups upper-case the request, so a lower-case GUID finds the
 * same entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class Translation {
	
	/// <summary>
	/// Each GUID is a separate entry, even where two entries hold identical text.
	/// </summary>
	private	Dictionary<string, string> translations = new Dictionary<string, string>();
	
	public Translation(SystemLanguage systemLanguage) {
		// Danish is the only language with entries.
		if ( systemLanguage == SystemLanguage.Danish ) {
			// Same text as the entry at 735 under a different key; changing one does not change
			// the other.
			translations["FE9E7D62-A5D5-4B37-97CB-D2927D2CEA6D"] = "Minigolf";
			// Identical to the description at 773; each key must be edited separately.
			translations["95E850E2-F6AA-483B-8070-5935C5E73779"] = "Tag et hyggeligt spil Minigolf og oplev de mange fantasifulde baner i dette flotte spil. Hvor mange slag skal du bruge for at komme igennem?";
			translations["748BD64B-E8CB-43B2-B82D-F8AE54671062"] = "Vælg mellem forskellige baner med sjove temaer.";
			translations["D685915B-09B9-49A0-8434-A2F1045ACEB5"] = "Oversigt";
			translations["66B0AFBC-262D-4C69-9714-25790A38DE13"] = "Antal påbegyndte spil:";
			translations["C4058806-1324-4403-8C72-7F2A13EAE85B"] = "Antal huller gennemført:";
			translations["7DB57D75-7E3A-44E5-9A4E-58C4680ADE2C"] = "Antal huller gennemført under par:";
			translations["E95ED7F1-D6BB-48AE-BF97-14E867770EC4"] = "Antal slag i alt:";
			translations["35559696-0302-436A-B3AB-9C91416FBDBE"] = "Antal kugler slået udenfor banen:";
			translations["89EC136C-CD1A-470A-8FD1-BE5B3930C04A"] = "Antal hole in one:";
			translations["86FB0599-8D4C-4E78-8C3D-949531402567"] = "Spigos tjent:";
			// "Spigos" is kept as it stands in several entries; nothing here changes it.
			translations["22DDCB44-F2FD-41B4-9039-BD3E1E003762"] = "Tjen Spigos";
			translations["A9BEE054-5544-4C44-B703-C89A6521341E"] = "Hvis du får kuglen i hul uden at bruge for mange slag, er der mange Spigos at hente.";
			translations["CB9EA962-B94C-48F6-B3B7-2D67E2D0D13C"] = "Jo færre slag du bruger på at slå kuglen i hul, desto flere Spigos får du. Kan du komme på highscoren?";
			translations["77EF1B6C-16F3-4533-8A40-CB385890BD3B"] = "Udenfor banen";
			translations["C9D75321-FCB6-4F7F-BCAD-8E63A2B02B76"] = "Straf for at slå udenfor banen: 1 slag";
			translations["C24F0856-B591-4434-BD20-CEB676F9260F"] = "Slå kuglen afsted";
			// The help text contains literal "<p>" markers and runs of spaces. They are stored
			// verbatim, so how they display depends on the code that renders the string.
			translations["5E824D52-460A-42A5-9610-8B06769D9786"] = "Når en bane begynder, kan du trække kuglen hen, hvor du vil i det mørkegrå område vha. musemarkøren. Ofte ligger den dog fint placeret allerede fra starten.<p><p>    For at slå trykker du på kuglen med venstre museknap og holder museknappen nede, mens du trækker musen mod dig selv. Når du trækker musen mod dig selv, kommer nogle grønne, gule og røde markeringer til syne omkring musen. Jo hårdere du slår, desto større er markeringerne. Ved bløde slag vil kun de grønne markeringer vises.<p><p>    Bevæg musen mod højre og venstre for at ændre retningen du slår i.";
			translations["63481158-90F9-4A9F-AACA-E156A49FBFC6"] = "Spil de sjove baner du kender fra virkeligheden!";
			translations["FB8973BF-0D18-4547-8F40-92FE848F2406"] = "1. Parken";
			// Danish for "Off"; the matching "On" entry is at 727.
			translations["A296FFDE-59CF-4B6E-A92B-54B8C145C68F"] = "Fra";
			translations["A5E933E8-6AAF-43E7-A734-8E346F90ED1A"] = "Luk";
			translations["B8BB1D56-B68C-4765-B84E-1A0FCE101253"] = "HJÆLP";
			translations["C1C5EA7E-DC52-412C-A6CD-98EAB13709C9"] = "Fortsæt";
			translations["2F104DCE-FF9B-421E-A495-BD473B9C00D1"] = "Giv op";
			translations["F0770037-FB75-482E-9F10-016BB94491E2"] = "Hjælp";
			translations["A3BFE5F4-A69B-430C-8362-CE64E7A62641"] = "I en klasse for mig selv";
			translations["B42F2D3B-C0CD-4A99-90A6-BD0A480338F4"] = "Til";
			translations["9FACF0AD-FD6E-4417-80D7-8161FD7C1D0F"] = "Hattrick";
			translations["93D37147-9393-4034-8B43-1677E0E4448A"] = "Kommentator";
			translations["902D69C5-7859-43D4-A52E-409F5A379140"] = "Lav et hole in one";
			// This and the entries up to 734 are goal descriptions. 733 and 734 differ only by
			// trailing spaces, which are part of the stored value.
			translations["32C33A10-4456-400A-9F1F-195283D8FF62"] = "Gennemfør alle 9 huller i en bane under par i samme spil";
			translations["8C5E9CD6-9F15-4878-A54B-2EC74B30D889"] = "Gennemfør alle 27 huller i spillets første 3 baner under par";
			translations["5FD5BEEB-3DC1-4D42-ABA3-107B64C3D8DF"] = "Få 3 hole in one på én bane (9 huller) i samme spil  ";
			translations["7B878067-EE41-4A7C-9604-586415BD2065"] = "Få 3 hole in one på én bane (9 huller) i samme spil";
			translations["3F95C2F9-7467-419A-8ABE-009EB743BA24"] = "Minigolf";
			translations["41B92E0E-2868-47E8-A5DF-7059C6E66C71"] = "Grafik";
			translations["0F489E01-B492-491C-806A-F8820EE14C3C"] = "Lydeffekter";
			translations["779C28CB-D8D2-428F-BB76-8949EB593766"] = "Musik";
			translations["09B0F349-BC93-4A69-8CBB-B4D4DF8C68EC"] = "MENU";
			// Same text as 745 under another key.
			translations["225E5E01-5082-44C3-9A79-BC600C39A13A"] = "Vælg bane";
			translations["40FB5FC0-CE8D-4236-A083-2AC02B529C9B"] = "Slag";
			translations["C18B39B3-EACB-423E-B1D2-BD3BA224A497"] = "Normal";
			translations["2D8C4CCF-5156-4221-8EAE-60EC5359CF8B"] = "HUL";
			translations["F7449A93-8997-47FB-AE2E-4CE61638E8FA"] = "OPSÆTNING";
			translations["4686536C-E2D9-4863-A69C-9CCCBA5720FA"] = "Vælg bane";
			translations["88475318-F5AA-4025-BB41-1F3B5326564C"] = "Start forfra";
			// $PAR$ is a placeholder that stays in the string; any substitution happens in the
			// caller.
			translations["DEF22F79-6B8E-44F1-B1F6-8CB675CBAD80"] = "Par $PAR$";
			translations["4BBEC188-B8EA-41AF-A36A-78AD28B67BBD"] = "Slag";
			translations["B5F7A731-9CBA-4D9B-B9A1-0F89C1124197"] = "Hurtig";
			translations["389FD6F6-E9F3-4490-A22F-21D5B6C45714"] = "2. Tivoli";
			translations["3C5CF4CB-52F6-4B9A-82DA-E4388851D54E"] = "Luk spil";
			translations["5BEAED7D-E516-427A-9DB8-2D9433936FC9"] = "Du kan vælge forskellige baner med hver sit tema. Det anbefales at starte med Bane 1 der er den nemmeste.";
			translations["6A0BBB6E-CEDD-450F-B4BE-A8AE8B4E3674"] = "3. Skoven";
			// Same "game over" text as 755 under a different key.
			translations["D498C383-221D-4EE8-AD39-856C47118DE0"] = "Spil slut";
			translations["D496DDD5-FEA1-45A7-90E0-99BAA62135DB"] = "Spil slut";
			translations["0EBDD997-F0F1-493A-8242-F87E4860F75D"] = "Luk";
			// $NUMBER$ is likewise returned unreplaced.
			translations["5AC00D9F-3D08-4D23-8468-5B5820E95FE5"] = "Hul $NUMBER$";
			// Holds two placeholders, $HOLE_NO$ and $HOLES_TOTAL$, both left for the caller to
			// fill in.
			translations["5C1CFD56-C943-4C18-B4E1-85740314BDEE"] = "Hul $HOLE_NO$ ud af $HOLES_TOTAL$";
			translations["1FD5BE84-CD6E-4050-897D-B8817C1343D1"] = "Hole in one";
			translations["9719F121-1242-420C-B950-3C0E99CD85C9"] = "KLAR!";
			translations["2010B79A-33DE-43B9-A7CC-F4DEE040888A"] = "Bold i hul";
			translations["43F29DF7-9951-41F9-AEBA-ABBE1553C106"] = "Spil igen?";
			translations["B0D847B6-1F7C-41D7-83C9-E3DF5D5AB3FA"] = "NYT SPIL";
			translations["DD1BFD2E-A08E-439F-A736-D2DC669DF03E"] = "Tag et hyggeligt spil Minigolf og se hvor få slag du skal bruge for at klare dig i gennem alle hullerne.";
			translations["175C2DD1-7B42-4589-8DAC-CE9D6503591F"] = "Under par";
			translations["296B263C-B6C9-4E97-81B5-A01A83F0665F"] = "Sommetider skal man holde tungen lige i munden.";
			translations["91C8E605-F449-4637-9208-95551F37085C"] = "I alt";
			translations["68C5E864-0EB3-48F5-967E-7835AFF1F040"] = "Næste bane";
			translations["315F8282-804B-4237-9A14-67ED9830175F"] = "Kan man få kuglen med en tur rundt i pariserhjulet?";
			translations["92114246-F1D1-4941-8573-36E99208FCE1"] = "LUK SPIL";
			translations["822CB45B-F589-4D4B-B44B-35768B5D4C7D"] = "Flot";
			translations["1C0CE555-3C2C-443F-B3EC-2FDA17DDFB8D"] = "OK";
			translations["78F2E0F1-65DE-4AF2-8260-266A79ADCED5"] = "Tag et hyggeligt spil Minigolf og oplev de mange fantasifulde baner i dette flotte spil. Hvor mange slag skal du bruge for at komme igennem?";
			translations["AB0A0A4C-4028-469F-B29A-213107A426B0"] = "Hattrick";
			// Ends the Danish branch; nothing follows it, so this only returns from the
			// constructor.
			return;
		}
	}
	
	/// <summary>
	/// A key with no entry returns null, and a null key throws when ToUpper is called on it.
	/// </summary>
	public string GetTranslation(string guid) {
		string translation = null;
		// TryGetValue's result can be ignored because it sets the out value to null on a miss, and
		// that null is returned.
		translations.TryGetValue(guid.ToUpper(), out translation);
		return translation;
	}
}

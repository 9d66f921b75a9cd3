/*
 * Fills three on-screen text labels with feature tips for the current slot mission, each time this
 * view is enabled. The mission comes from the slots database, reached through m_ControlMgr, which
 * comes from the base class. Its name is matched against a fixed table of string cases, and each
 * case writes one line of text to each label. Names not in the table blank all three labels, and
 * when no mission is set the labels keep whatever text they already held.
 */
using UnityEngine;

/// <summary>
/// Extends ViewBase, which supplies m_ControlMgr. The class keeps no state besides the three label
/// references, so every display is rebuilt from the current mission.
/// </summary>
public class UILoadingTips : ViewBase {

	/// <summary>
	/// Every case fills all three labels. Each must be assigned, for example in the Unity Inspector
	/// since public fields are serialized, or writing its text throws a NullReferenceException.
	/// </summary>
	public UILabel Lable1;
	public UILabel Lable2;
	public UILabel Lable3;
	
	/// <summary>
	/// Unity calls OnEnable every time the component or its object becomes enabled, not just once.
	/// Reopening the view therefore re-reads the current mission and rewrites the tips.
	/// </summary>
	void OnEnable(){
		// With no current mission the method returns before touching any label. Text from the last
		// mission shown stays on screen rather than being cleared, as the default case would do.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission == null){
			return;
		}
		
		// The name is read through V_NowMission after the check on m_NowMission, and the lookup
		// below depends only on this string.
		string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		// A C# string switch matches exactly and case-sensitively, so a different capitalisation
		// or an extra space falls through to default, and a null name also reaches default.
		switch(missionName)
		{
			// Missions with the same feature set repeat identical text in separate cases, so
			// rewording a group means editing every case in it. Here IcePrincess, LotusDream,
			// SkullMagic and MedusaMoney all show the same three lines.
			case "IcePrincess":
				Lable1.text = "Random Symbol bonus";
				Lable2.text = "Giant symbol for bigger win";
				Lable3.text = "Win up to 8 free games";
				break;
			case "LotusDream":
				Lable1.text = "Random Symbol bonus";
				Lable2.text = "Giant symbol for bigger win";
				Lable3.text = "Win up to 8 free games";
				break;
			case "SkullMagic":
				Lable1.text = "Random Symbol bonus";
				Lable2.text = "Giant symbol for bigger win";
				Lable3.text = "Win up to 8 free games";
				break;
			case "MedusaMoney":
				Lable1.text = "Random Symbol bonus";
				Lable2.text = "Giant symbol for bigger win";
				Lable3.text = "Win up to 8 free games";
				break;
			
			// In this group the free-game count sits on the second label, while in the group above
			// it is on the third. A label's position does not mark a kind of feature.
			case "FairyCrystal":
				Lable1.text = "Random WILD feature";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "Progressive WILD Changers feature";			
				break;
			case "MermaidShell":
				Lable1.text = "Random WILD feature";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "Progressive WILD Changers feature";			
				break;
			case "LovelyBandit":
				Lable1.text = "Random WILD feature";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "Progressive WILD Changers feature";			
				break;
			
			// Worked example: with missionName "FortuneEmperor", control lands in the next case
			// and the labels read "Random WILD feature", "Free game win multiplier" and "Win up to
			// 64 free games". The break then leaves the switch.
			case "ZeusThunder":
				Lable1.text = "Random WILD feature";
				Lable2.text = "Free game win multiplier";
				Lable3.text = "Win up to 64 free games";			
				break;
			case "FortuneEmperor":
				Lable1.text = "Random WILD feature";
				Lable2.text = "Free game win multiplier";
				Lable3.text = "Win up to 64 free games";			
				break;
			
			case "FranksteinCash":
				Lable1.text = "WILD Pays bonus feature";
				Lable2.text = "Sticky WILDs in free games";
				Lable3.text = "Win up to 10 free games";			
				break;
			case "AussieGold":
				Lable1.text = "WILD Pays bonus feature";
				Lable2.text = "Sticky WILDs in free games";
				Lable3.text = "Win up to 10 free games";			
				break;
			case "ChilliMagic":
				Lable1.text = "WILD Pays bonus feature";
				Lable2.text = "Sticky WILDs in free games";
				Lable3.text = "Win up to 10 free games";			
				break;
			case "ReelKungFu":
				Lable1.text = "WILD Pays bonus feature";
				Lable2.text = "Sticky WILDs in free games";
				Lable3.text = "Win up to 10 free games";			
				break;
			
			case "FaFaFa":
				Lable1.text = "First Reel WILD replication feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "Two scatters retrigger feature";			
				break;
			case "MonsterBride":
				Lable1.text = "First Reel WILD replication feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "Two scatters retrigger feature";			
				break;
			
			// These four missions show only two tips. Setting Lable3 to the empty string blanks
			// the third line instead of leaving the previous mission's text in it.
			case "BeautifulOutlaws":
				Lable1.text = "Progressive Jackpot feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "";			
				break;
			case "JokersFortune":
				Lable1.text = "Progressive Jackpot feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "";			
				break;
			case "KittyMillions":
				Lable1.text = "Progressive Jackpot feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "";			
				break;
			case "FairyForest":
				Lable1.text = "Progressive Jackpot feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "";			
				break;
			
			case "VampireCash":
				Lable1.text = "Replicating reels feature";
				Lable2.text = "Win up to 6 free games";
				Lable3.text = "Win multiplier feature in free games";			
				break;
			case "WitchyWitch":
				Lable1.text = "Replicating reels feature";
				Lable2.text = "Win up to 6 free games";
				Lable3.text = "Win multiplier feature in free games";			
				break;
			
			// GoldenPhoenix and NileQueen each have text that no other case uses.
			case "GoldenPhoenix":
				Lable1.text = "Random WILD&Multipliers Feature";
				Lable2.text = "Golden Eggs bonus game";
				Lable3.text = "Up to 10 free games";			
				break;
			
			case "NileQueen":
				Lable1.text = "WILD Win multiplier feature";
				Lable2.text = "Up to 20 free games";
				Lable3.text = "Progressive Queen's Symbol feature";			
				break;
			
			// The jackpot line appears on Lable3 here but on Lable2 for FarmFortune and PirateCash
			// further down.
			case "SantasGift":
				Lable1.text = "Lock and Spin feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "Minor, Major and Grand jackpots";			
				break;
			case "LuckyValentine":
				Lable1.text = "Lock and Spin feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "Minor, Major and Grand jackpots";			
				break;
			case "ThunderMoon":
				Lable1.text = "Lock and Spin feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "Minor, Major and Grand jackpots";			
				break;
			
			case "JadePrincess":
				Lable1.text = "Random WILD Blocks feature";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "";			
				break;
			case "FrozenWild":
				Lable1.text = "Random WILD Blocks feature";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "";			
				break;
			
			// Four missions share the twin-symbol text. The strings are shown exactly as written,
			// so wording such as "Up to" versus "Win up to" differs between cases.
			case "TikiTahiti":
				Lable1.text = "Twin Symbol feature";
				Lable2.text = "Up to 5 free games";
				Lable3.text = "Retrigger to win more free games";			
				break;
			case "OceanWonders":
				Lable1.text = "Twin Symbol feature";
				Lable2.text = "Up to 5 free games";
				Lable3.text = "Retrigger to win more free games";			
				break;
			case "WildWildVegas":
				Lable1.text = "Twin Symbol feature";
				Lable2.text = "Up to 5 free games";
				Lable3.text = "Retrigger to win more free games";			
				break;
			case "CherrySpring":
				Lable1.text = "Twin Symbol feature";
				Lable2.text = "Up to 5 free games";
				Lable3.text = "Retrigger to win more free games";			
				break;			
			
			case "GoldenWest":
				Lable1.text = "WILD Win multiplier feature";
				Lable2.text = "Up to 10 free games";
				Lable3.text = "Three free games options";			
				break;
			case "KungFuTemple":
				Lable1.text = "WILD Win multiplier feature";
				Lable2.text = "Up to 10 free games";
				Lable3.text = "Three free games options";			
				break;
			case "MagicRiches":
				Lable1.text = "WILD Win multiplier feature";
				Lable2.text = "Up to 10 free games";
				Lable3.text = "Three free games options";			
				break;
			
			// StoneFortune and JungleWildII share only their first line with the group above. They
			// differ on the second line and leave the third blank.
			case "StoneFortune":
				Lable1.text = "WILD Win multiplier feature";
				Lable2.text = "WILD Changer feature";
				Lable3.text = "";			
				break;
			case "JungleWildII":
				Lable1.text = "WILD Win multiplier feature";
				Lable2.text = "WILD Changer feature";
				Lable3.text = "";			
				break;
			
			case "WinterMagic":
				Lable1.text = "Full stack triggers 2 WILD stacks";
				Lable2.text = "Win up to 12 free games";
				Lable3.text = "";			
				break;
			case "LovelySkulls":
				Lable1.text = "Full stack triggers 2 WILD stacks";
				Lable2.text = "Win up to 12 free games";
				Lable3.text = "";			
				break;
			
			case "MagicLeprechaun":
				Lable1.text = "End of the Rainbow bonus game";
				Lable2.text = "Wheel bonus feature";
				Lable3.text = "Win up to 7 free games";			
				break;
			case "GeniesWish3":
				Lable1.text = "End of the Rainbow bonus game";
				Lable2.text = "Wheel bonus feature";
				Lable3.text = "Win up to 7 free games";			
				break;
			
			case "FirePrincess":
				Lable1.text = "Fire symbol bonus";
				Lable2.text = "Giant symbol for bigger win";
				Lable3.text = "Win multiplier in free games";			
				break;
			// SnowQueen and MedusaGold match each other exactly. FirePrincess above shares only
			// its giant-symbol line with the first group.
			case "SnowQueen":
				Lable1.text = "Win multiplier up to 10X";
				Lable2.text = "Fixed WILD reel in free games";
				Lable3.text = "Up to 10 free games";			
				break;			
			case "MedusaGold":
				Lable1.text = "Win multiplier up to 10X";
				Lable2.text = "Fixed WILD reel in free games";
				Lable3.text = "Up to 10 free games";			
				break;
			case "AmazonTreasure":
				Lable1.text = "Leapy Froggy feature";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "";			
				break;
			case "JungleRaider":
				Lable1.text = "3x3 Giant Symbol feature";
				Lable2.text = "Win up to 6 free games";
				Lable3.text = "Finish task to earn bonus coins";			
				break;
			case "PandorasGifts":
				Lable1.text = "Treasure box awards WILD reels";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "";			
				break;
			case "LuckyDragon":
				Lable1.text = "Treasure box awards WILD reels";
				Lable2.text = "Win up to 20 free games";
				Lable3.text = "";			
				break;
			case "RoseAndBeast":
				Lable1.text = "5 Step Bonus feature";
				Lable2.text = "WILD Win multiplier feature";
				Lable3.text = "Win up to 7 free games";			
				break;
			case "LittleRed":
				Lable1.text = "5 Step Bonus feature";
				Lable2.text = "Fixed WILD reel in free games";
				Lable3.text = "";			
				break;
			// WonderlandParty3 and BeeWild count "free spins" rather than "free games". Making the
			// term consistent means editing each string.
			case "WonderlandParty3":
				Lable1.text = "Full first reel wins 2 respins";
				Lable2.text = "Win up to 10 free spins";
				Lable3.text = "WILD Changer feature";			
				break;
			case "BeeWild":
			Lable1.text = "Full first reel wins 2 respins";
				Lable2.text = "Win up to 10 free spins";
				Lable3.text = "WILD Changer feature";			
				break;
			case "FortuneKitty":
				Lable1.text = "End to end WILD feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "";			
				break;
			case "MunichParty2":
				Lable1.text = "End to end WILD feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "";			
				break;		
			case "TajTreasure":
				Lable1.text = "End to end WILD feature";
				Lable2.text = "Win up to 10 free games";
				Lable3.text = "";			
				break;
			case "MagicFortune":
				Lable1.text = "WILD Reel with Win Multiplier";
				Lable2.text = "Sticky WILDs in free games";
				Lable3.text = "";			
				break;
			case "ArcticWild":
				Lable1.text = "Extra WILDs feature";
				Lable2.text = "WILD Win multiplier feature";
				Lable3.text = "Win up to 20 free games";			
				break;
			case "LuckyCracker":
				Lable1.text = "Extra WILDs feature";
				Lable2.text = "WILD Win multiplier feature";
				Lable3.text = "Win up to 20 free games";			
				break;		
			case "WildMardigras":
				Lable1.text = "Second Chance to Win Free Games";
				Lable2.text = "WILD Symbol Changer in free spins";
				Lable3.text = "";			
				break;
			case "JungleMoney":
				Lable1.text = "Extra WILDs feature";
				Lable2.text = "Two WILD Reels feature";
				Lable3.text = "Win up to 20 free games";			
				break;
			case "VampireNight":
				Lable1.text = "Extra WILDs feature";
				Lable2.text = "WILD Win multiplier feature";
				Lable3.text = "";			
				break;
			// ThreePanda, ThreePenguins and ThreePuppies share identical two-line text, and the
			// third label is blanked.
			case "ThreePanda":
				Lable1.text = "Double and Triple Symbol feature";
				Lable2.text = "Free Game Options Feature";
				Lable3.text = "";			
				break;
			case "ThreePenguins":
				Lable1.text = "Double and Triple Symbol feature";
				Lable2.text = "Free Game Options Feature";
				Lable3.text = "";			
				break;
			case "ThreePuppies":
				Lable1.text = "Double and Triple Symbol feature";
				Lable2.text = "Free Game Options Feature";
				Lable3.text = "";			
				break;
			case "FarmFortune":
				Lable1.text = "Fixed WILD reel in free games";
				Lable2.text = "Minor, Major and Grand jackpots";
				Lable3.text = "";			
				break;
			case "PirateCash":
				Lable1.text = "Fixed WILD reel in free games";
				Lable2.text = "Minor, Major and Grand jackpots";
				Lable3.text = "";			
				break;	
			case "MysticCats":
				Lable1.text = "Fixed WILD reel in free games";
				Lable2.text = "Extra free games feature";
				Lable3.text = "";			
				break;
			case "WolfMoon":
				Lable1.text = "Fixed WILD reel in free games";
				Lable2.text = "Extra free games feature";
				Lable3.text = "";			
				break;
			case "WildSafari2":
				Lable1.text = "Expanding WILD feature";
				Lable2.text = "Spot-A-Zebra bonus game";
				Lable3.text = "Win up to 10 free games";
				break;
			case "BonjourParis":
				Lable1.text = "Random WILD Changer feature";
				Lable2.text = "Fixed WILD reel in free games";
				Lable3.text = "";			
				break;
			case "HattersTrick2":
				Lable1.text = "Hatter's Tea Party bonus game";
				Lable2.text = "Wheel bonus feature";
				Lable3.text = "";			
				break;
			case "RioCanival4":
				Lable1.text = "Expanding WILD feature";
				Lable2.text = "Wheel bonus feature";
				Lable3.text = "";			
				break;
			case "WitchWays":
				Lable1.text = "Replicating Reel feature";
				Lable2.text = "Stewing Bubble bonus feature";
				Lable3.text = "Win up to 15 free spins";
				break;
			case "DiamondQueen":
				Lable1.text = "Crack A Safe bonus game";
				Lable2.text = "Collection bonus feature";
				Lable3.text = "Win up to 8 free spins";			
				break;			
			case "Mermaid3":
				Lable1.text = "Giant symbol for bigger wins";
				Lable2.text = "Win up to 10 free spins";
				Lable3.text = "";			
				break;
			case "AlohaBeach":
				Lable1.text = "Collection feature";
				Lable2.text = "Replicating Reel feature";
				Lable3.text = "";			
				break;				
				
			
			// Any name without a case, including a mission added to the data but not here, clears
			// all three labels, so the view shows no tips rather than stale ones. Giving a mission
			// its own tips needs a new case above.
			default:
				Lable1.text = "";
				Lable2.text = "";
				Lable3.text = "";
				break;
		}
	}	
}

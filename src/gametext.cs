/*
 * Builds a static table of the game's display strings that other code reads by a fixed number
 * instead of holding the text itself. InitGameText fills the shared array once, choosing the text
 * set from the static languagetype value, so that value must be set before the first call. Only
 * the TW branch stores anything. The EN and CH branches are empty, so under those settings the
 * table stays empty and each later call runs the check again. The numbers are grouped: interface
 * texts from 0, creature names from 200 and skill names from 300.
 */
using UnityEngine;

using System.Xml.Serialization;
[System.Serializable]public class gametext : MonoBehaviour 
{
/// <summary>
/// Shared by every caller and never cleared here. Entries are reached only by their fixed index, so
/// renumbering an existing string changes what every screen using that number shows.
/// </summary>
public static UnityScript.Lang.Array allgametext = new UnityScript.Lang.Array();
/// <summary>
/// Read only inside InitGameText, and only while the table is empty. Once the table has been
/// filled, changing this value has no effect on the stored text.
/// </summary>
public static string languagetype = "TW";//EN,CH,TW
/// <summary>
/// Fills allgametext in place and returns nothing. After a successful fill, calling it again does
/// nothing because the length check fails, so screens can call it repeatedly without rebuilding the
/// table.
/// </summary>
public static void InitGameText()
{
// This outer if has no braces, so it governs the whole language chain below. With a non-empty
// table, none of the branches run.
if(allgametext.length==0)
if(languagetype=="TW")
{
		// Indices 0 to 173 hold interface texts such as prompts, button labels, job titles, stat
		// names and shop results. Some wording appears at more than one index, for example 51 and
		// 59, 60 and 104, and 119 and 147. Callers depend on the number, not the text, so editing
		// one copy leaves the other unchanged.
		allgametext[0] = "是否要離開?";
		allgametext[1] = "I need money!!";
		allgametext[2] = "缺錢啊!";
		// Indices 3 to 18 are job titles, and 21 to 25 are the stat labels HP, attack, defence,
		// magic attack and magic defence.
		allgametext[3] = "劍士";
		allgametext[4] = "術士";
		allgametext[5] = "護士";
		allgametext[6] = "武士";
		allgametext[7] = "英雄";
		allgametext[8] = "魔導士";
		allgametext[9] = "遊俠";
        allgametext[10] = "牧師";
        allgametext[11] = "重裝武士";
        allgametext[12] = "皇家劍士";
        allgametext[13] = "大魔導士";
        allgametext[14] = "鐵面戰士";
        allgametext[15] = "聖堂祭司";
        allgametext[16] = "藍袍主教";
        allgametext[17] = "紅袍主教";
        allgametext[18] = "綠袍主教";
        allgametext[19] = "是否要離開戰鬥?";
        allgametext[20] = "是否要離開[角色與技能]?";
        allgametext[21] = "HP";
        allgametext[22] = "攻擊";
        allgametext[23] = "防禦";
        allgametext[24] = "魔攻";
        allgametext[25] = "魔防";
        allgametext[26] = "可轉職為";
        allgametext[27] = "無法轉職";
        allgametext[28] = "選角條件";
        allgametext[29] = "未創立角色";
        allgametext[30] = "條件符合";
        allgametext[31] = "不符合";
        allgametext[32] = "職業不符";
        allgametext[33] = "需符合下列職業";
        allgametext[34] = "以上";
        allgametext[35] = "等級不足";
        allgametext[36] = "花費";
        allgametext[37] = "金錢不足";
        allgametext[38] = "水晶不足";
        allgametext[39] = "是否選擇";
        allgametext[40] = "做為你的角色";
        allgametext[41] = "Yes，I do";
        allgametext[42] = "已修練,未裝備";
        allgametext[43] = "獲得條件";
        allgametext[44] = "未創角";
        allgametext[45] = "購買";
        allgametext[46] = "使用";
        allgametext[47] = "開始";
        allgametext[48] = "自動";
        allgametext[49] = "+";
        allgametext[50] = "-";
        allgametext[51] = "倍數表";
        allgametext[52] = "你還沒創角，請選擇要創造的角色";
        allgametext[53] = "你的職業是";
        allgametext[54] = "請選擇可轉職的角色";
        allgametext[55] = "角色示意圖";
        allgametext[56] = "u win";
        allgametext[57] = "繼續";
        allgametext[58] = "向FB好友要錢";
        allgametext[59] = "倍數表";
        allgametext[60] = "關閉";
        allgametext[61] = "建立";
        allgametext[62] = "<";
        allgametext[63] = ">";
        allgametext[64] = "返回";
        allgametext[65] = "技能表";
        allgametext[66] = "單次";
        allgametext[67] = "FaceBook未登入，無法發佈訊息";
        allgametext[68] = "目前無法通知好友";
        allgametext[69] = "離開";
        allgametext[70] = "辛苦你了，勇者，請選擇你現在要做的事";
        allgametext[71] = "獲得獎金";
        // The price 1000G is written into the text itself, not inserted at run time, so it must be
        // kept in step with the amount the game actually charges. The same holds for the amounts
        // in the exchange prompts at 99 to 102.
        allgametext[72] = "你輸了，是否花1000G繼續?";
        allgametext[73] = "你精疲力竭了，繼續努力";
        allgametext[74] = "錢不夠了，只能結束這趟旅程";
        allgametext[75] = "FaceBook 登入";
        allgametext[76] = "本機 登入";
        allgametext[77] = "總排行";
        allgametext[78] = "儲值商城";
        allgametext[79] = "限每日1次";
        allgametext[80] = "FB貼文籌錢";
        allgametext[81] = "儲值";
        allgametext[82] = "10水晶換10000G";
        allgametext[83] = "100水晶打包成兌換碼(序號)(手續費1000G)";
        allgametext[84] = "兌換碼(序號)轉換";
        allgametext[85] = "好友訊息發送成功";
        allgametext[86] = "訊息發送失敗";
        allgametext[87] = "請選擇你現在要做的事";
        allgametext[88] = "缺錢訊息發送成功";
        allgametext[89] = "執行失敗";
        allgametext[90] = "取得姓名";
        allgametext[91] = "我是藍袍主教-乾豆腐，你被賦予神聖的使命";
        allgametext[92] = "開始冒險";
        allgametext[93] = "籌措經費";
        allgametext[94] = "角色與技能";
        allgametext[95] = "排行榜";
        allgametext[96] = "發佈缺錢訊息";
        allgametext[97] = "獲得獎勵";
        allgametext[98] = "的功能未開放";
        allgametext[99] = "是否花費100NT$儲值10000G?(注意!儲值後無法退費)";
        allgametext[100] = "是否用10水晶換10000G?(注意!兌換後無法換回)";
        allgametext[101] = "是否用100水晶打包成兌換碼(序號)(手續費1000G)?(請小心保管，遭盜用無法退還!)";
        allgametext[102] = "是否執行兌換碼(序號)轉換?(注意!轉換後無法換回)";
        allgametext[103] = "訊息";
        allgametext[104] = "關閉";
        allgametext[105] = "請輸入兌換碼(序號)";
        allgametext[106] = "確定";
        allgametext[107] = "成功";
        allgametext[108] = "水晶不足，無法處理";
        allgametext[109] = "金錢不足，無法處理";
        allgametext[110] = "處理中...";
        allgametext[111] = "兌換碼(序號)錯誤，無法處理";
        allgametext[112] = "成功兌換到";
        allgametext[113] = "水晶";
        allgametext[114] = "取消";
        allgametext[115] = "FaceBook登入處理";
        allgametext[116] = "好友名次";
        allgametext[117] = "請先按[角色與技能]按鈕創造角色!";
        allgametext[118] = "職業列表";
        allgametext[119] = "回主選單";
        allgametext[120] = "下一頁";
        allgametext[121] = "上一頁";
        allgametext[122] = "進入條件";
        allgametext[123] = "過關條件";
        allgametext[124] = "過關獎勵";
        allgametext[125] = "進入條件不符";
        allgametext[126] = "等級";
        allgametext[127] = "以上";
        allgametext[128] = "需花費";
        allgametext[129] = "需要";
        allgametext[130] = "或更高階職業角色";
        allgametext[131] = "無";
        allgametext[132] = "擊敗";
        allgametext[133] = "隻";
        allgametext[134] = "有機會獲得最多";
        allgametext[135] = "個水晶";
        allgametext[136] = "獲得";
        allgametext[137] = "進入戰鬥";
        allgametext[138] = "水果日記";
        allgametext[139] = "你獲勝了，繼續前進吧!";
        allgametext[140] = "恭喜過關!";
        allgametext[141] = "(完成)";
        allgametext[142] = "請先通過前面未完成的關卡!";
        allgametext[143] = "不符";
        allgametext[144] = "回任務選單";
        allgametext[145] = "遊戲斷線，請確認網路狀態...";
        allgametext[146] = "遊戲已斷線，即將離開遊戲!!";
        allgametext[147] = "回主選單";
        allgametext[148] = "忙碌中，請稍後再試";
        allgametext[149] = "數值錯誤，請重啟遊戲";
        allgametext[150] = "兌換碼(序號)";
        allgametext[151] = "今日獎勵已領取";
        allgametext[152] = "100000G打包成兌換碼(序號)";
        allgametext[153] = "G";
        allgametext[154] = "到8591購買金幣兌換碼(序號)";
        allgametext[155] = "若瀏覽器阻擋彈出式視窗，請自行開啟儲值網址";
        allgametext[156] = "建立公會成功";
        allgametext[157] = "加入公會成功";
        allgametext[158] = "離開公會成功";

        // Entries 159 to 168 repeat the same three sentences three times and end with a fourth, so
        // any number in this range yields one of four lines.
        allgametext[159] = "水果戰士還蠻好玩的!";
        allgametext[160] = "最特別的水果盤遊戲-水果戰士!";
        allgametext[161] = "好特別的遊戲，玩水果盤還可以打怪!";
        allgametext[162] = "水果戰士還蠻好玩的!";
        allgametext[163] = "最特別的水果盤遊戲-水果戰士!";
        allgametext[164] = "好特別的遊戲，玩水果盤還可以打怪!";
        allgametext[165] = "水果戰士還蠻好玩的!";
        allgametext[166] = "最特別的水果盤遊戲-水果戰士!";
        allgametext[167] = "好特別的遊戲，玩水果盤還可以打怪!";
        allgametext[168] = "終於有創新的水果盤遊戲了!";
        
        allgametext[169] = "已裝備";

        allgametext[170] = "恭喜過關(之前已過關者無獎勵)";

        allgametext[171] = "初次過關獎勵";
        
        allgametext[172] = "恭喜您完成目前所有的挑戰!請期待新的冒險!";
        // The interface group ends at 173. Indices 174 to 199 are never assigned in this table.
        allgametext[173] = "需完成目前關卡才能進行下一個挑戰!";
        
        
        // Indices 200 to 229 hold the names of characters and monsters. Indices 230 to 299 are
        // never assigned here.
        allgametext[200] = "藍袍乾豆腐";
        allgametext[201] = "史萊姆";
        allgametext[202] = "藍袍鬼面巫師";
        allgametext[203] = "史萊姆大王";
        allgametext[204] = "小熊";
        allgametext[205] = "骷髏小兵";
        allgametext[206] = "大熊";
        allgametext[207] = "大頭龍";
        allgametext[208] = "骷髏王";
        allgametext[209] = "維京劍士";
        allgametext[210] = "遠古餓龍王";
        allgametext[211] = "大頭狼";
        allgametext[212] = "大頭骷髏";
        allgametext[213] = "大頭阿飄";
        allgametext[214] = "大頭殭屍";
        allgametext[215] = "大頭木乃伊";
        allgametext[216] = "大頭半獸人";
        allgametext[217] = "吸血紳士";
        allgametext[218] = "血腥狼人";
        allgametext[219] = "神秘木乃伊";
        allgametext[220] = "怪力殭屍";
        allgametext[221] = "阿飄女王";
        allgametext[222] = "骷髏戰士";
        allgametext[223] = "骷髏巫師";
        allgametext[224] = "骷髏射手";
        allgametext[225] = "綠袍乾豆腐";
        allgametext[226] = "紅袍乾豆腐";
        allgametext[227] = "綠袍鬼面巫師";
        allgametext[228] = "紅袍鬼面巫師";
        allgametext[229] = "維京狂戰士";
        
        // Indices 300 to 396 hold skill names. From 303 on, most skills come in runs of three
        // consecutive indices for forms 1, 2 and 3 of one technique; for example, 303 to 305 are
        // the three forms of the strong attack. The exceptions are 312 and 313, which carry forms
        // 2 and 3 of the healing spell at 302, and 332 and 333, which carry forms 2 and 3 of the
        // fireball at 301.
        allgametext[300] = "普通攻擊";
		allgametext[301] = "小火球術";
		allgametext[302] = "恢復術";
		allgametext[303] = "強攻擊1式";
		allgametext[304] = "強攻擊2式";
		allgametext[305] = "強攻擊3式";
		allgametext[306] = "菜刀砍1式";
		allgametext[307] = "菜刀砍2式";
		allgametext[308] = "菜刀砍3式";
		allgametext[309] = "斧頭斬1式";
		allgametext[310] = "斧頭斬2式";
		allgametext[311] = "斧頭斬3式";
        allgametext[312] = "恢復術2式";
        allgametext[313] = "恢復術3式";
		allgametext[314] = "鐵弓射擊1式";
		allgametext[315] = "鐵弓射擊2式";
		allgametext[316] = "鐵弓射擊3式";
		allgametext[317] = "禁衛劍法1式";
		allgametext[318] = "禁衛劍法2式";
		allgametext[319] = "禁衛劍法3式";
		allgametext[320] = "白金劍擊1式";
		allgametext[321] = "白金劍擊2式";
		allgametext[322] = "白金劍擊3式";
		allgametext[323] = "魔幻斧頭斬1式";
		allgametext[324] = "魔幻斧頭斬2式";
		allgametext[325] = "魔幻斧頭斬3式";
		allgametext[326] = "火焰劍爆擊1式";
		allgametext[327] = "火焰劍爆擊2式";
		allgametext[328] = "火焰劍爆擊3式";
		allgametext[329] = "幽冥劍氣波1式";
		allgametext[330] = "幽冥劍氣波2式";
		allgametext[331] = "幽冥劍氣波3式";
        allgametext[332] = "小火球術2式";
        allgametext[333] = "小火球術3式";
		allgametext[334] = "木杖靈術1式";
		allgametext[335] = "木杖靈術2式";
		allgametext[336] = "木杖靈術3式";
		allgametext[337] = "白石杖法術1式";
		allgametext[338] = "白石杖法術2式";
		allgametext[339] = "白石杖法術3式";
		allgametext[340] = "海神杖法術1式";
		allgametext[341] = "海神杖法術2式";
		allgametext[342] = "海神杖法術3式";
		allgametext[343] = "棒棒糖密術1式";
		allgametext[344] = "棒棒糖密術2式";
		allgametext[345] = "棒棒糖密術3式";
		allgametext[346] = "太陽糖密術1式";
		allgametext[347] = "太陽糖密術2式";
		allgametext[348] = "太陽糖密術3式";
		allgametext[349] = "太陽花法術1式";
		allgametext[350] = "太陽花法術2式";
		allgametext[351] = "太陽花法術3式";
		allgametext[352] = "藍靈石密術1式";
		allgametext[353] = "藍靈石密術2式";
		allgametext[354] = "藍靈石密術3式";
		allgametext[355] = "白靈石密術1式";
		allgametext[356] = "白靈石密術2式";
		allgametext[357] = "白靈石密術3式";
		allgametext[358] = "金靈石密術1式";
		allgametext[359] = "金靈石密術2式";
		allgametext[360] = "金靈石密術3式";
		allgametext[361] = "養生密術1式";
		allgametext[362] = "養生密術2式";
		allgametext[363] = "養生密術3式";
		allgametext[364] = "陰陽術1式";
		allgametext[365] = "陰陽術2式";
		allgametext[366] = "陰陽術3式";
		allgametext[367] = "天罡術1式";
		allgametext[368] = "天罡術2式";
		allgametext[369] = "天罡術3式";
		allgametext[370] = "旋風術1式";
		allgametext[371] = "旋風術2式";
		allgametext[372] = "旋風術3式";
		allgametext[373] = "閃電術1式";
		allgametext[374] = "閃電術2式";
		allgametext[375] = "閃電術3式";
		allgametext[376] = "土石術1式";
		allgametext[377] = "土石術2式";
		allgametext[378] = "土石術3式";
		allgametext[379] = "寒冰劍氣1式";
		allgametext[380] = "寒冰劍氣2式";
		allgametext[381] = "寒冰劍氣3式";
		allgametext[382] = "五行靈石術1式";
		allgametext[383] = "五行靈石術2式";
		allgametext[384] = "五行靈石術3式";
		allgametext[385] = "靈弓射擊1式";
		allgametext[386] = "靈弓射擊2式";
		allgametext[387] = "靈弓射擊3式";
		allgametext[388] = "靈弓神射1式";
		allgametext[389] = "靈弓神射2式";
		allgametext[390] = "靈弓神射3式";
		allgametext[391] = "白金神弓術1式";
		allgametext[392] = "白金神弓術2式";
		allgametext[393] = "白金神弓術3式";
		allgametext[394] = "藍玉神弓術1式";
		allgametext[395] = "藍玉神弓術2式";
		allgametext[396] = "藍玉神弓術3式";
}else 
if(languagetype=="EN")
{}else 
if(languagetype=="CH")
{}

}
/// <summary>
/// Has an empty body, so all of this class's work is in the static InitGameText.
/// </summary>
public override void Main()
    {
    }
}

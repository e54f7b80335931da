/*
 * Holds the game's UI strings as key-to-text pairs in one static dictionary that is filled on
 * first use and then reused for the rest of the run. Dic does the filling: it reads the configured
 * language once, and the value "chinese" (after lowercasing) selects the Chinese set while any
 * other value selects the English set. Tem and Lis both call Dic first, so callers never have to
 * initialise anything themselves. Tem joins its arguments with ":" and does an exact lookup. Lis
 * returns every entry whose key starts with the joined arguments. The language stays fixed after
 * the first call, because nothing in the class resets the flag or clears the dictionary.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The attribute lets Unity's serializer store key/text pairs. The entries in the shared table are
/// built in code by Dic and do not depend on serialization.
/// </summary>
[System.Serializable]
public class StringsTemplate
{
    /// <summary>
    /// Lookup key. Every entry Dic builds is stored under this same string, so the field and the
    /// dictionary key agree for each shipped entry. Matching is case-sensitive, so "Getfree" and
    /// "GetALL" must be spelled exactly as written.
    /// </summary>
    public string key;
    /// <summary>
    /// Text for the key in the active language. It can be an empty string, as several _CH/_EN and
    /// Label02 entries are, so finding an entry does not mean there is anything to show.
    /// </summary>
    public string text;

    /// <summary>
    /// One table shared by every caller in the process. Dic hands out this same instance rather
    /// than a copy, so anything a caller adds to or removes from it is seen by later Tem and Lis
    /// calls.
    /// </summary>
    protected static Dictionary<string, StringsTemplate> msData = new Dictionary<string, StringsTemplate>();
    /// <summary>
    /// Set before the entries are added, so the fill runs at most once. Nothing in this class
    /// clears it, which is why the language chosen on the first call stays in effect.
    /// </summary>
    protected static bool msIsInit = false;//标记是否已经读了数据

    /// <summary>
    /// Returns all entries whose key begins with the given parts joined by ":". A trailing ":" is
    /// added both to the search string and to each key before the prefix test, so the match must
    /// end on a whole segment. For example, Lis("Store") builds "Store:"; it matches "Store"
    /// (tested as "Store:") but not "Store_GetAll" (tested as "Store_GetAll:"). With no arguments
    /// the search string is empty and every entry is returned. No shown key contains ":", so for
    /// this data one part yields at most one entry, and two or more parts yield an empty list.
    /// </summary>
    public static List<StringsTemplate> Lis(params object[] keys)
    {
        // Fills the table before scanning it. Without this call, the first use of Lis in a run
        // would scan an empty dictionary and return nothing.
        Dic();
        string findkey = string.Empty;
        foreach (object key in keys)
        {
            // Each part is converted with ToString and followed by ":". The parts ("SignDays", 1)
            // give "SignDays:1:", and reversing them gives "1:SignDays:", so order matters. A null
            // element makes ToString throw NullReferenceException.
            findkey += key.ToString() + ":";
        }
        // A new list is built on every call, so callers may change it freely. The StringsTemplate
        // objects inside are still the shared ones from msData.
        List<StringsTemplate> list = new List<StringsTemplate>();
        // A full scan, so each call walks all 140 entries of the loaded language. Results come out
        // in the dictionary's enumeration order, not sorted by key.
        foreach (KeyValuePair<string, StringsTemplate> pair in msData)
        {
            // pair.Key is already a string, so ToString returns it unchanged. Appending ":"
            // mirrors the trailing separator on findkey, which stops "Store:" from matching a
            // longer key such as "Store_GetAll:".
            string checkStr = pair.Key.ToString() + ":";
            // StartsWith with a single string argument compares by the current culture's rules.
            // This differs from the dictionary lookup in Tem, which is ordinal.
            if (checkStr.StartsWith(findkey))
            {
                list.Add(pair.Value);
            }
        }
        // Returns an empty list, not null, when nothing matches.
        return list;
    }
    /// <summary>
    /// Returns the shared table, filling it only on the first call. The language is read at that
    /// moment, converted with ToString and lowercased, so "Chinese" and "CHINESE" both count as
    /// "chinese". Every other value, including names of other languages, falls through to the
    /// English set. Later calls skip the whole block and return the same dictionary.
    /// </summary>
    public static Dictionary<string, StringsTemplate> Dic()
    {
        // Nothing here locks, so the first call must not come from two threads at once. A second
        // concurrent fill would add every key again, and Dictionary.Add rejects repeated keys.
        if (!msIsInit)
        {
            #region Init
            // The flag is set before filling. If reading the language or any Add below throws,
            // later calls do not retry; they return whatever was already added, which may be
            // nothing.
            msIsInit = true;
            // ToString plus ToLower turns whatever the setting reports into a plain lowercase name
            // for the comparison below. Only the value read on this first call matters for the
            // rest of the run.
            string languageStr = SettingReader.ScriptableObject.Language.ToString().ToLower();
            // One variable reused for every entry. Each block assigns a fresh instance before
            // setting fields, so every key gets its own object and no two entries share a text
            // field.
            StringsTemplate temData;
            // An exact, case-sensitive match on the lowercased name; only this one value selects
            // the Chinese strings.
            if (languageStr == "chinese")
            {
                // Every block below follows the same steps: create an instance, set key and text,
                // then Add it under that key. Add throws ArgumentException on a repeated key, so
                // keys must stay unique within a branch. This branch adds 140 entries.
                temData = new StringsTemplate();
                temData.key = "ShareLabel";
                temData.text = "分享";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "EmailLabel";
                temData.text = "邮件";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PhotosLabel";
                temData.text = "照片";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Info";
                temData.text = "信息";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "contactUs";
                temData.text = "联系我们";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "likeUs";
                temData.text = "关注我们";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "rateUs";
                temData.text = "为我们点赞";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                // In this branch the value equals another key in the table, "likeUs". The English
                // branch uses "info02" instead, so whatever reads this entry receives a different
                // string per language.
                temData.key = "FacebookItemIcon";
                temData.text = "likeUs";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                // This value, and those of ForParents, MoreGame and appIcon, equal the English
                // branch's value plus "(cn)". HomepageTitle adds "cn" without parentheses.
                // Renaming one side without the other makes the two languages drift apart.
                temData.key = "LoadingLogo";
                temData.text = "LoadingLogo(cn)";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "LoadingLabel";
                temData.text = "加载中……";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Skip";
                temData.text = "跳过";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ForParents";
                temData.text = "forparents(cn)";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "MoreGame";
                temData.text = "but_mgame(cn)";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "appIcon";
                temData.text = "appIcon(cn)";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "HomepageTitle";
                temData.text = "homepagecn";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Getfree";
                temData.text = "免费获得";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "New";
                temData.text = "新的";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store";
                temData.text = "商店";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "MiniStore";
                temData.text = "迷你商店";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "CoinStore";
                temData.text = "金币商店";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                // The Chinese text is only the word for discount, while the English branch shows a
                // fixed "40%OFF". The percentage is literal text and appears only in English.
                temData.key = "Dis";
                temData.text = "折扣";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_GetAll";
                temData.text = "完整版";
                msData.Add(temData.key, temData);

                // Empty in both branches, so a lookup succeeds but yields an empty string.
                temData = new StringsTemplate();
                temData.key = "Store_GetAll_Label02";
                temData.text = "";
                msData.Add(temData.key, temData);

                // Each store item has a _CH and an _EN description. In this branch only _CH holds
                // text and _EN is empty; the English branch does the reverse. Both keys therefore
                // exist in either language, but only one of each pair has text.
                temData = new StringsTemplate();
                temData.key = "Store_GetAll_Label_CH";
                temData.text = "解锁全部游戏内容并移除广告，并赠送100金币";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_GetAll_Label_EN";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_NoAds_Label";
                temData.text = "移除广告";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Dresses";
                temData.text = "服装包";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Dresses_Label_CH";
                temData.text = "解锁公主和王子所有服饰";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Dresses_Label_EN";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Prop";
                temData.text = "道具包";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Prop_Label_CH";
                temData.text = "解锁所有免费小游戏的道具";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Prop_Label_EN";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_DIY";
                temData.text = "定制婚纱";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_DIY_Label_CH";
                temData.text = "解锁定制婚纱小游戏";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_DIY_Label_EN";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Photo";
                temData.text = "浪漫婚纱照";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Photo_Label_CH";
                temData.text = "解锁浪漫婚纱照小游戏";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Photo_Label_EN";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Restore_Label";
                temData.text = "恢复购买";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Purchased";
                temData.text = "已购买";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_0";
                temData.text = "需要累计观看完视频";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_Title";
                temData.text = "永久获得";
                msData.Add(temData.key, temData);

                // The part after "|" uses the same P004/P007 codes as the Achi_, AchiGo_ and
                // PlayGame_ keys. Because the separator is "|" and not ":", the whole string must
                // be passed to Tem as one part. Tem("GetFreePanel_1", "P004") builds
                // "GetFreePanel_1:P004" and returns null. Only these two codes have a
                // GetFreePanel_1 entry.
                temData = new StringsTemplate();
                temData.key = "GetFreePanel_1|P004";
                temData.text = "永久获得定制婚纱";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_1|P007";
                temData.text = "永久获得浪漫婚纱照";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_2";
                temData.text = "兑换";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_3";
                temData.text = "连接中…";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_4";
                temData.text = "立即观看";
                msData.Add(temData.key, temData);

                // The text ends with a heart symbol followed by a space; the trailing space is
                // part of the stored value.
                temData = new StringsTemplate();
                temData.key = "HeartTip";
                temData.text = "快去参加其他小游戏积攒金币吧 ❤ ";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "CoinNotEnough";
                temData.text = "抱歉你的金币不足，";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "CoinNotEnough_Label_0";
                temData.text = "可以通过参加其他小游戏获得金币哟❤";
                msData.Add(temData.key, temData);

                // In this branch the wording matches _Label_0 except for a trailing space. In the
                // English branch the two texts are identical.
                temData = new StringsTemplate();
                temData.key = "CoinNotEnough_Label_1";
                temData.text = "可以通过参加其他小游戏获得金币哟❤ ";
                msData.Add(temData.key, temData);

                // Same text as OKTextLab in both branches. They are separate keys, so changing one
                // leaves the other as it is.
                temData = new StringsTemplate();
                temData.key = "CoinGo";
                temData.text = "好的";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChoiceGift";
                temData.text = "请选择一个礼物！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChoiceAnotherGift";
                temData.text = "选择另一个礼物？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ComeBackTomorrow";
                temData.text = "记得明天再来！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "TrainingHelp_0";
                temData.text = "尽可能快地点击出现的音符";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Trainingtips";
                temData.text = "玩法";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "RaceScene_Pause";
                temData.text = "暂停";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "RaceScene_MainScene";
                temData.text = "主场景";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "RaceScene_Resume";
                temData.text = "继续";
                msData.Add(temData.key, temData);

                // Day numbers are zero-padded to two digits, 01 through 07. A key built as
                // "SignDays_" + 3 would be "SignDays_3" and miss, so the padded form "SignDays_03"
                // is required.
                temData = new StringsTemplate();
                temData.key = "SignDays_01";
                temData.text = "第一天";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_02";
                temData.text = "第二天";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_03";
                temData.text = "第三天";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_04";
                temData.text = "第四天";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_05";
                temData.text = "第五天";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_06";
                temData.text = "第六天";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_07";
                temData.text = "第七天";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignMoreRewardsBtn";
                temData.text = "免费再开一个";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignFinishBtn";
                temData.text = "完成了";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "TouchGrade_Perfect";
                temData.text = "完美";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "TouchGrade_Good";
                temData.text = "真棒";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "TouchGrade_Miss";
                temData.text = "错过";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Gongxi";
                temData.text = "恭喜";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Get";
                temData.text = "获得金币";
                msData.Add(temData.key, temData);

                // The Chinese text has a space between its two characters, and "Okey" below has
                // two spaces. These spaces are stored and returned as-is.
                temData = new StringsTemplate();
                temData.key = "Score";
                temData.text = "进 度";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Ready";
                temData.text = "准备好了";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChangePrince";
                temData.text = "立即切换到王子换装吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChangePrincess";
                temData.text = "立即切换到公主换装吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Change";
                temData.text = "所做修改也会保存哦！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Getmorecoin";
                temData.text = "完成游戏可以获得更多金币！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "InvitationEnd";
                temData.text = "期待您的光临！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignTitle";
                temData.text = "每日登录奖励";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignTips";
                temData.text = "只有领取每日登录奖励才能获得它哦 !";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignTips_02";
                temData.text = "明天再来试试运气吧！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiTitle_01";
                temData.text = "成就";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGift";
                temData.text = "奖励";
                msData.Add(temData.key, temData);

                // Same Chinese text as AchiTitle_01, but the English branch shortens this one to
                // "Achv". The two keys differ only in English.
                temData = new StringsTemplate();
                temData.key = "AchiIcon";
                temData.text = "成就";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Tips";
                temData.text = "提示";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiTips_01";
                temData.text = "完成下列游戏可获得礼物";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiTips_02";
                temData.text = "只有完成成就才能获得它哦！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Evaluate_01";
                temData.text = "完美！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Evaluate_02";
                temData.text = "太棒了！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Evaluate_03";
                temData.text = "继续努力";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Ranking_01";
                temData.text = "第一名";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Ranking_02";
                temData.text = "第二名";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Ranking_03";
                temData.text = "第三名";
                msData.Add(temData.key, temData);

                // In the English branch this text is word for word the same as AchiGo_P004, and
                // Hair matches AchiGo_P002. In this branch they are worded differently, so editing
                // one key does not update its twin.
                temData = new StringsTemplate();
                temData.key = "DIY";
                temData.text = "确定要离开试衣间，去定制婚纱吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Hair";
                temData.text = "确定要离开试衣间，去美发吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Okey";
                temData.text = "确  定";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Cancel";
                temData.text = "取消";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetALL";
                temData.text = "购买全部";
                msData.Add(temData.key, temData);

                // Seven codes, P001 to P007, label the same mini games across three key families:
                // Achi_ (name), AchiGo_ (confirmation question) and PlayGame_ (go-to label). One
                // code gives all three keys; P004, for example, gives Achi_P004, AchiGo_P004 and
                // PlayGame_P004.
                temData = new StringsTemplate();
                temData.key = "Achi_P001";
                temData.text = "公主换装";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P002";
                temData.text = "公主美发";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P003";
                temData.text = "公主化妆";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P004";
                temData.text = "定制婚纱";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P005";
                temData.text = "梦幻婚礼";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P006";
                temData.text = "王子换装";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P007";
                temData.text = "浪漫婚纱照";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P001";
                temData.text = "确定前往公主换装吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P002";
                temData.text = "确定前往公主美发吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P003";
                temData.text = "确定前往公主化妆吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P004";
                temData.text = "确定前往定制婚纱吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P005";
                temData.text = "确定前往梦幻婚礼吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P006";
                temData.text = "确定前往王子换装吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P007";
                temData.text = "确定前往浪漫婚纱照吗？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Close";
                temData.text = "关闭";
                msData.Add(temData.key, temData);

                // A generic label with no code. PlayGame_P001 to _P007 are separate entries, so
                // Lis("PlayGame") returns only this one: "PlayGame:" is not a prefix of
                // "PlayGame_P001:".
                temData = new StringsTemplate();
                temData.key = "PlayGame";
                temData.text = "玩游戏";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P001";
                temData.text = "前往公主换装";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P002";
                temData.text = "前往公主美发";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P003";
                temData.text = "前往公主化妆";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P004";
                temData.text = "前往定制婚纱";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P005";
                temData.text = "前往梦幻婚礼";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P006";
                temData.text = "前往王子换装";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P007";
                temData.text = "前往浪漫婚纱照";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Back";
                temData.text = "返回";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Single";
                temData.text = "单人";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Double";
                temData.text = "双人";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Empty";
                temData.text = "你的朋友圈还没有内容，";
                msData.Add(temData.key, temData);

                // The key ends with a space, so a lookup must pass "GoPhotograph " including it.
                // "GoPhotograph" without the space is not in the table, and Tem returns null for
                // it.
                temData = new StringsTemplate();
                temData.key = "GoPhotograph ";
                temData.text = "快去拍点好看的照片吧！";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PrincessName";
                temData.text = "洛娜";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "FriendCircle";
                temData.text = "朋友圈";
                msData.Add(temData.key, temData);

                // Each survey has a title and a content entry, with separate short labels for
                // girl, boy, age and OK. Each is its own key, so a missing one affects only its
                // own lookup.
                temData = new StringsTemplate();
                temData.key = "GenderSurveyTitle";
                temData.text = "男孩还是女孩？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GenderSurveyContent";
                temData.text = "请告诉我们你是男孩还是女孩，以便我们为你提供更好的游戏体验。";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GirlTextLab";
                temData.text = "女孩";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "BoyTextLab";
                temData.text = "男孩";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AgeSurveyTitle";
                temData.text = "你几岁了？";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AgeSurveyContent";
                temData.text = "请告诉我们你的年纪以便我们为你提供适当的游戏内容。";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AgeTextLab";
                temData.text = "年龄：";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "OKTextLab";
                temData.text = "好的";
                msData.Add(temData.key, temData);

                // Last entry of the Chinese branch. Its English counterpart joins the two words
                // with a no-break space rather than an ordinary one.
                temData = new StringsTemplate();
                temData.key = "Store_Price";
                temData.text = "原价：";
                msData.Add(temData.key, temData);

            }
            else
            {
                // The English branch adds the same 140 keys in the same order as the Chinese
                // branch, so any key found in one language is found in the other. A key added to
                // only one branch would make Tem return null for it under the other language.
                temData = new StringsTemplate();
                temData.key = "ShareLabel";
                temData.text = "Share";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "EmailLabel";
                temData.text = "E-mail";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PhotosLabel";
                temData.text = "Photos";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Info";
                temData.text = "INFO";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "contactUs";
                temData.text = "Contact Us";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "likeUs";
                temData.text = "Like Us";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "rateUs";
                temData.text = "Rate Us";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "FacebookItemIcon";
                temData.text = "info02";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "LoadingLogo";
                temData.text = "LoadingLogo";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "LoadingLabel";
                temData.text = "Loading……";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Skip";
                temData.text = "Skip";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ForParents";
                temData.text = "forparents";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "MoreGame";
                temData.text = "but_mgame";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "appIcon";
                temData.text = "appIcon";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "HomepageTitle";
                temData.text = "homepage";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Getfree";
                temData.text = "Get Free";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "New";
                temData.text = "NEW";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store";
                temData.text = "STORE";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "MiniStore";
                temData.text = "MINI STORE";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "CoinStore";
                temData.text = "COIN STORE";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Dis";
                temData.text = "40%OFF";
                msData.Add(temData.key, temData);

                // The text keeps a trailing space, "Full Version ", which is returned as part of
                // the value.
                temData = new StringsTemplate();
                temData.key = "Store_GetAll";
                temData.text = "Full Version ";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_GetAll_Label02";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_GetAll_Label_CH";
                temData.text = "";
                msData.Add(temData.key, temData);

                // The only filled description for this item in English. The 100 here is literal
                // text matching the Chinese _CH entry, so changing one requires changing the other
                // by hand.
                temData = new StringsTemplate();
                temData.key = "Store_GetAll_Label_EN";
                temData.text = "Unlock Everything & Remove Ads & 100 coins";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_NoAds_Label";
                temData.text = "Remove Ads";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Dresses";
                temData.text = "Outfit Pack";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Dresses_Label_CH";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Dresses_Label_EN";
                temData.text = "Unlock All the Princess Outfits & Prince Outfits";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Prop";
                temData.text = "Prop Pack";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Prop_Label_CH";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Prop_Label_EN";
                temData.text = "Unlock All the Props in Free Mini Games";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_DIY";
                temData.text = "Design Studio";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_DIY_Label_CH";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_DIY_Label_EN";
                temData.text = "Unlock Mini Game - Design Studio";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Photo";
                temData.text = "Wedding Photo";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Photo_Label_CH";
                temData.text = "";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Photo_Label_EN";
                temData.text = "Unlock Mini Game - Wedding Photo";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Restore_Label";
                temData.text = "Restore";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Purchased";
                temData.text = "Purchased";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_0";
                temData.text = "Watch the videos:";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_Title";
                temData.text = "Get Permanently";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_1|P004";
                temData.text = "Permanently Get Design Studio";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_1|P007";
                temData.text = "Permanently Get Wedding Dress";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_2";
                temData.text = "Get";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_3";
                temData.text = "Connecting…";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetFreePanel_4";
                temData.text = "Watch Now!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "HeartTip";
                temData.text = "Play mini games to earn more coins!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "CoinNotEnough";
                temData.text = "Sorry, you don't have enough coins.";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "CoinNotEnough_Label_0";
                temData.text = "Play more mini games to earn more coins!";
                msData.Add(temData.key, temData);

                // Identical to _Label_0 in this branch, unlike the Chinese branch, where this one
                // has a trailing space.
                temData = new StringsTemplate();
                temData.key = "CoinNotEnough_Label_1";
                temData.text = "Play more mini games to earn more coins!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "CoinGo";
                temData.text = "OK";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChoiceGift";
                temData.text = "Please choose one!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChoiceAnotherGift";
                temData.text = "Get another one?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ComeBackTomorrow";
                temData.text = "Remember to come back tomorrow!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "TrainingHelp_0";
                temData.text = "Tap the musical notes as fast as possible!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Trainingtips";
                temData.text = "How to play";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "RaceScene_Pause";
                temData.text = "Pause";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "RaceScene_MainScene";
                temData.text = "Home";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "RaceScene_Resume";
                temData.text = "Continue";
                msData.Add(temData.key, temData);

                // Only seven day entries exist in either branch. A lookup for "SignDays_08"
                // returns null from Tem.
                temData = new StringsTemplate();
                temData.key = "SignDays_01";
                temData.text = "Day 1";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_02";
                temData.text = "Day 2";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_03";
                temData.text = "Day 3";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_04";
                temData.text = "Day 4";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_05";
                temData.text = "Day 5";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_06";
                temData.text = "Day 6";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignDays_07";
                temData.text = "Day 7";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignMoreRewardsBtn";
                temData.text = "One More";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignFinishBtn";
                temData.text = "Finish";
                msData.Add(temData.key, temData);

                // Three touch grades. Evaluate_01 to _03 further down use similar words
                // ("Perfect") but are separate keys, so editing one does not change the other.
                temData = new StringsTemplate();
                temData.key = "TouchGrade_Perfect";
                temData.text = "Perfect";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "TouchGrade_Good";
                temData.text = "Good";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "TouchGrade_Miss";
                temData.text = "Miss";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Gongxi";
                temData.text = "Congratulations";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Get";
                temData.text = "Collected";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Score";
                temData.text = "Progress";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Ready";
                temData.text = "I'm Ready";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChangePrince";
                temData.text = "Leave for Prince Dress up?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "ChangePrincess";
                temData.text = "Leave for Princess Dress up?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Change";
                temData.text = "All changes will be saved.";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Getmorecoin";
                temData.text = "Complete the mini games to get more coins.";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "InvitationEnd";
                temData.text = "We look forward to seeing you there!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignTitle";
                temData.text = "Daily Bonus";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignTips";
                temData.text = "Check the daily bonus to get the item!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "SignTips_02";
                temData.text = "Try again tomorrow!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiTitle_01";
                temData.text = "Achievement";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGift";
                temData.text = "Reward";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiIcon";
                temData.text = "Achv";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Tips";
                temData.text = "Tips";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiTips_01";
                temData.text = "Get the reward by completing the mini games.";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiTips_02";
                temData.text = "Complete the mini games to get the reward.";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Evaluate_01";
                temData.text = "Perfect";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Evaluate_02";
                temData.text = "Bravo!";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Evaluate_03";
                temData.text = "Keep Working!";
                msData.Add(temData.key, temData);

                // Only places 1 to 3 exist in either branch; "Ranking_04" and later are not in the
                // table.
                temData = new StringsTemplate();
                temData.key = "Ranking_01";
                temData.text = "Winner";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Ranking_02";
                temData.text = "2nd";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Ranking_03";
                temData.text = "3rd";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "DIY";
                temData.text = "Are you sure you want to leave for Design Studio?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Hair";
                temData.text = "Are you sure you want to leave for Princess Hair?";
                msData.Add(temData.key, temData);

                // The key is spelled "Okey". Its English text "Go" differs from the "OK" stored
                // under CoinGo and OKTextLab, so the three keys are not interchangeable.
                temData = new StringsTemplate();
                temData.key = "Okey";
                temData.text = "Go";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Cancel";
                temData.text = "Cancel";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GetALL";
                temData.text = "Get All";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P001";
                temData.text = "Princess Dress Up";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P002";
                temData.text = "Princess Hair";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P003";
                temData.text = "Princess Makeup";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P004";
                temData.text = "Design Studio";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P005";
                temData.text = "Dream Wedding";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P006";
                temData.text = "Prince Dress Up";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Achi_P007";
                temData.text = "Wedding Photo";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P001";
                temData.text = "Are you sure you want to leave for Princess Dress Up?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P002";
                temData.text = "Are you sure you want to leave for Princess Hair?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P003";
                temData.text = "Are you sure you want to leave for Princess Makeup?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P004";
                temData.text = "Are you sure you want to leave for Design Studio?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P005";
                temData.text = "Are you sure you want to leave for Dream Wedding?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P006";
                temData.text = "Are you sure you want to leave for Prince Dress Up?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AchiGo_P007";
                temData.text = "Are you sure you want to leave for Wedding Photo?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Close";
                temData.text = "Close";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame";
                temData.text = "Play";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P001";
                temData.text = "Go to Princess Dress Up";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P002";
                temData.text = "Go to Princess Hair";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P003";
                temData.text = "Go to Princess Makeup";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P004";
                temData.text = "Go to Design Studio";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P005";
                temData.text = "Go to Dream Wedding";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P006";
                temData.text = "Go to Prince Dress Up";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PlayGame_P007";
                temData.text = "Go to Wedding Photo";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Back";
                temData.text = "Back";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Single";
                temData.text = "Single";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Double";
                temData.text = "Two Players";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Empty";
                temData.text = "No photos to show";
                msData.Add(temData.key, temData);

                // Same trailing-space key as in the Chinese branch. Both branches must keep it
                // identical, or one language loses the entry.
                temData = new StringsTemplate();
                temData.key = "GoPhotograph ";
                temData.text = "Go take some photos";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "PrincessName";
                temData.text = "Lorna";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "FriendCircle";
                temData.text = "Moments";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GenderSurveyTitle";
                temData.text = "Are you a boy or a girl?";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GenderSurveyContent";
                temData.text = "Please tell us you're a Boy or Girl so that you can have a better game experience";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "GirlTextLab";
                temData.text = "Girl";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "BoyTextLab";
                temData.text = "Boy";
                msData.Add(temData.key, temData);

                // The English title has no question mark, while the Chinese one does; each branch
                // is edited separately.
                temData = new StringsTemplate();
                temData.key = "AgeSurveyTitle";
                temData.text = "How old are you";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AgeSurveyContent";
                temData.text = "Please let us know your age so that we can tailor this game appropriately";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "AgeTextLab";
                temData.text = "Age:";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "OKTextLab";
                temData.text = "OK";
                msData.Add(temData.key, temData);

                temData = new StringsTemplate();
                temData.key = "Store_Price";
                temData.text = "Original\u00A0price:";
                msData.Add(temData.key, temData);

            }

            #endregion

        }
        // Returned without copying, so Tem, Lis and any direct caller all read the same object.
        return msData;
    }



    /// <summary>
    /// Exact lookup. The parts are joined with ":" with no trailing separator, unlike Lis, and the
    /// entry stored under that string is returned, or null if there is none. At least one part is
    /// required, because keys[0] is read unconditionally; Tem() with no arguments throws
    /// IndexOutOfRangeException. Tem("Skip") looks up "Skip" and returns its entry. Tem("Achi",
    /// "P001") looks up "Achi:P001", which no key matches, and returns null.
    /// </summary>
    public static StringsTemplate Tem(params object[] keys)
    {
        // Fills the table first, so the first lookup of the run does not miss.
        Dic();
        // keys[0] must not be null, since its ToString seeds the builder. Passing a null array
        // instead of parts also fails here.
        StringBuilder keysbd = new StringBuilder(keys[0].ToString());
        // With a single part the loop is skipped, and the key is that part's text unchanged.
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                // The separator goes between parts only, so ("a", 2, "b") builds "a:2:b". Numbers
                // use their plain ToString form, so 3 becomes "3", not "03".
                keysbd.Append(":").Append(keys[i].ToString());
            }
        }
        StringsTemplate tem;
        // Uses the dictionary's default ordinal, case-sensitive comparison, so "skip" does not
        // find "Skip".
        if (msData.TryGetValue(keysbd.ToString(), out tem))
        {
            // Returns the shared instance, not a copy. Setting its text changes what every later
            // Tem or Lis call returns for that key.
            return tem;
        }
        // A missing key gives null, so callers must check before reading text; nothing is logged.
        return null;
    }
}

/*
 * Fills the shared MessageTemplate msData table once, on the first Dic() call, with localized
 * notification and survey strings. The language setting picks between a Chinese and an English
 * set, and both sets add the same eleven keys, so Tem and Lis find the same keys in either
 * language. Later calls skip the build and return the table already filled.
 */
using System;
using System.Collections.Generic;

public partial class MessageTemplate
{
    static public Dictionary<string, MessageTemplate> Dic()
    {
        // The flag stays true after the first build, so the table is built once per run and a
        // language change made later does not rebuild it.
        if (msIsInit == false)
        {
            msIsInit = true;
            MessageTemplate tem = null;
            // The string form of the language value is lowercased, so the comparison below does
            // not depend on how that name is cased.
            var lang = SettingReader.ScriptableObject.Language.ToString().ToLower();
            // Only the exact name "chinese" selects the Chinese strings; every other language
            // falls through to the English set in the else branch.
            if (lang == "chinese")
            {
                tem = new MessageTemplate();
                // Keys have the form group:name; the notifi and Survey prefixes let Lis("notifi")
                // or Lis("Survey") return a whole group.
                tem.key = "notifi:nextday";
                // Each notification Text packs three alternative messages separated by "|||";
                // nothing here splits them.
                tem.Text = "✨😄💖听说又有新款式到了呢！👗👠我们一起去试试吧！💖😄✨|||💒💐💍婚礼就要开始了！亲爱的，你准备好了吗~💍💐💒|||💍👰👸关于婚礼，我有一个新想法！👸👰💍";
                // Dictionary.Add throws on a duplicate key, so each key may be added only once per
                // branch.
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "notifi:thirdday";
                tem.Text = "💗🌟💑今天和王子约好了去拍美美的婚纱照呢！💑🌟💗|||💎👑👒一起去做个新发型吧！👒👑💎|||✨💝🎊有新的奖励可以领取哟！🎊💝✨";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "notifi:fourthday";
                tem.Text = "💙💖💗我有些想你了~💗💖💙|||💌😄🏡一起来我的宫殿玩耍吧！🏡😄💌|||💙💖💗接你的马车还没到吗？💗💖💙";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                // The Survey entries hold the title, body and label strings of the gender and age
                // survey, one string per key.
                tem.key = "Survey:GenderSurveyTitle";
                tem.Text = "男孩还是女孩？";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GenderSurveyContent";
                tem.Text = "请告诉我们你是男孩还是女孩，以便我们为你提供更好的游戏体验。";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GirlTextLab";
                tem.Text = "女孩";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:BoyTextLab";
                tem.Text = "男孩";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyTitle";
                tem.Text = "你几岁了？";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyContent";
                tem.Text = "请告诉我们你的年纪以便我们为你提供适当的游戏内容。";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeTextLab";
                tem.Text = "年龄：";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:OKTextLab";
                tem.Text = "好的";
                msData.Add(tem.key, tem);
            }
            else
            {
                // The English set repeats the Chinese keys one for one, so switching language
                // changes only Text values, never which keys exist.
                tem = new MessageTemplate();
                tem.key = "notifi:nextday";
                tem.Text = "✨😄💖I heard there are several new arrivals. 👗👠Let's check them out!💖😄✨|||Are you ready for the wedding?💍💐💒|||💍👰👸I got a wedding idea!👸👰💍";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "notifi:thirdday";
                tem.Text = "Take a lovely wedding photo with the prince!   |||💎👑   Let's get your hair done!   👒👑💎|||✨💝🎊  Hooray! Let's check out the reward!   🎊💝✨";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "notifi:fourthday";
                tem.Text = "💙💖💗I miss you!💗💖💙|||💌😄🏡Would you like to visit my palace?🏡😄💌|||💙💖💗Oh, when will the carriage come pick you up?💗💖💙";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GenderSurveyTitle";
                tem.Text = "Are you a boy or a girl?";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GenderSurveyContent";
                tem.Text = "Please tell us you're a Boy or Girl so that you can have a better game experience";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:GirlTextLab";
                tem.Text = "Girl";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:BoyTextLab";
                tem.Text = "Boy";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyTitle";
                tem.Text = "How old are you";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeSurveyContent";
                tem.Text = "Please let us know your age so that we can tailor this game appropriately";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:AgeTextLab";
                tem.Text = "Age:";
                msData.Add(tem.key, tem);

                tem = new MessageTemplate();
                tem.key = "Survey:OKTextLab";
                tem.Text = "OK";
                msData.Add(tem.key, tem);
            }

        }
        // Returned on every call, including after the first build, so all callers share this one
        // dictionary instance.
        return msData;
    }
}

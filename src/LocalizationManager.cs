/*
 * Localizes UI Text components into English, Simplified Chinese or Traditional Chinese. On Awake
 * it derives a language code from the device locale, builds one dictionary per phrase keyed by
 * that code, then writes the chosen phrase, upper-cased, into every Text in the matching inspector
 * list. Every lookup indexes the dictionaries by lang directly, so lang must already be one of
 * their three keys before any phrase is read. The rating-dialog dictionaries and a few phrase
 * dictionaries are public so other components can pass them to SetLocalString or read them
 * themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager : MonoBehaviour
{
    /// <summary>
    /// One language's version of a phrase. It is a value type, so each dictionary entry holds its
    /// own copy of the text, font reference and size.
    /// </summary>
    public struct LocalString
    {
        public string text;
        public Font font;
        /// <summary>
        /// Zero means keep whatever size the Text already has; SetLocalString only assigns a
        /// nonzero size. Every entry built in InitLocalStrings passes zero.
        /// </summary>
        public int fontSize;

        public LocalString(string _text, Font _font, int _fontSize)
        {
            text = _text;
            font = _font;
            fontSize = _fontSize;
        }
    }

    /// <summary>
    /// Holds a rough code after SetLanguage and ends as exactly "en", "zh-hans" or "zh-hant" after
    /// InitLocalStrings. Any other value makes every dictionary lookup throw KeyNotFoundException.
    /// </summary>
    public string lang;

    /// <summary>
    /// These font references are captured into the LocalString entries when InitLocalStrings runs,
    /// so they must be assigned in the inspector before Awake.
    /// </summary>
    [Header("Fonts")] public Font enFont;
    public Font chSimpFont;
    public Font chTraFont;

    /// <summary>
    /// Each Text list pairs with the dictionary declared after it, and SetStringsToFields writes
    /// that dictionary's phrase into every Text in the list.
    /// </summary>
    [Space, Header("Text Fields")] public List<Text> level;
    public Dictionary<string, LocalString> levelString;

    public List<Text> offlineIncome;
    Dictionary<string, LocalString> offlineIncomeString;

    public List<Text> tap;
    Dictionary<string, LocalString> tapString;

    public List<Text> collect;
    Dictionary<string, LocalString> collectString;

    public List<Text> collectX2;
    Dictionary<string, LocalString> collectX2String;

    public List<Text> paddle;
    Dictionary<string, LocalString> paddleString;

    public List<Text> ball;
    Dictionary<string, LocalString> ballString;

    public List<Text> hitScore;
    Dictionary<string, LocalString> hitScoreString;

    public List<Text> reaction;
    Dictionary<string, LocalString> reactionString;

    public List<Text> speed;
    Dictionary<string, LocalString> speedString;

    public List<Text> offline;
    Dictionary<string, LocalString> offlineString;

    public List<Text> lvl;
    public Dictionary<string, LocalString> lvlString;

    public List<Text> settings;
    Dictionary<string, LocalString> settingsString;

    public List<Text> bonus;
    Dictionary<string, LocalString> bonusString;

    public List<Text> incomeX2;
    Dictionary<string, LocalString> incomeX2String;

    public List<Text> speedX2;
    Dictionary<string, LocalString> speedX2String;

    public List<Text> rngLvlUp;
    Dictionary<string, LocalString> rngLvlUpString;

    public List<Text> levelUpBonus;
    Dictionary<string, LocalString> levelUpBonusString;

    public List<Text> energy;
    Dictionary<string, LocalString> energyString;

    public List<Text> free;
    Dictionary<string, LocalString> freeString;

    public List<Text> upgrade;
    Dictionary<string, LocalString> upgradeString;

    public List<Text> newSkin;
    Dictionary<string, LocalString> newSkinString;

    public List<Text> newCollectable;
    Dictionary<string, LocalString> newCollectableString;

    public List<Text> collection;
    Dictionary<string, LocalString> collectionString;

    public List<Text> sell;
    public Dictionary<string, LocalString> sellString;

    public List<Text> reward;
    Dictionary<string, LocalString> rewardString;

    public List<Text> background;
    Dictionary<string, LocalString> backgroundString;

    /// <summary>
    /// These dictionaries have no Text list and are not touched by SetStringsToFields; other code
    /// has to read them by lang.
    /// </summary>
    public Dictionary<string, LocalString> R_TITLE;
    public Dictionary<string, LocalString> R_MESSAGE;
    public Dictionary<string, LocalString> R_LOW_RATING_MESSAGE;
    public Dictionary<string, LocalString> R_HIGH_RATING_MESSAGE;
    public Dictionary<string, LocalString> R_POSTPONE_BUTTON_LABEL;
    public Dictionary<string, LocalString> R_REFUSE_BUTTON_LABEL;
    public Dictionary<string, LocalString> R_RATE_BUTTON_LABEL;
    public Dictionary<string, LocalString> R_CANCEL_BUTTON_LABEL;
    public Dictionary<string, LocalString> R_FEEDBACK_BUTTON_LABEL;

    /// <summary>
    /// The order matters. InitLocalStrings reads the rough code from SetLanguage and falls back to
    /// "en", and SetStringsToFields needs both the dictionaries and the final code. Swapping any
    /// two calls leaves null dictionaries or an unknown key.
    /// </summary>
    void Awake()
    {
        SetLanguage();
        InitLocalStrings();
        SetStringsToFields();
    }

    /// <summary>
    /// Public so the fields can be rewritten after lang changes. A new phrase needs its own call
    /// here, or its Text list is never filled.
    /// </summary>
    public void SetStringsToFields()
    {
        SetLocalStrings(level, levelString);
        SetLocalStrings(offlineIncome, offlineIncomeString);
        SetLocalStrings(tap, tapString);
        SetLocalStrings(collect, collectString);
        SetLocalStrings(collectX2, collectX2String);
        SetLocalStrings(paddle, paddleString);
        SetLocalStrings(ball, ballString);
        SetLocalStrings(hitScore, hitScoreString);
        SetLocalStrings(reaction, reactionString);
        SetLocalStrings(speed, speedString);
        SetLocalStrings(offline, offlineString);
        SetLocalStrings(lvl, lvlString);
        SetLocalStrings(settings, settingsString);
        SetLocalStrings(bonus, bonusString);
        SetLocalStrings(incomeX2, incomeX2String);
        SetLocalStrings(speedX2, speedX2String);
        SetLocalStrings(rngLvlUp, rngLvlUpString);
        SetLocalStrings(levelUpBonus, levelUpBonusString);
        SetLocalStrings(energy, energyString);
        SetLocalStrings(free, freeString);
        SetLocalStrings(upgrade, upgradeString);
        SetLocalStrings(newSkin, newSkinString);
        SetLocalStrings(newCollectable, newCollectableString);
        SetLocalStrings(collection, collectionString);
        SetLocalStrings(reward, rewardString);
        SetLocalStrings(background, backgroundString);
    }

    /// <summary>
    /// Gives a rough code first and swaps in a Chinese script tag, from the locale's script or else
    /// its region. For example, "zh_Hant_TW" becomes "zh-hant-tw" and lang is set to "zh-hant";
    /// "zh_CN" gives "zh-hans" and "zh_TW", "zh_HK" or "zh_MO" give "zh-hant".
    /// </summary>
    void SetLanguage()
    {
        // Takes the first two characters as the default code, for example "fr_FR" gives "fr". Only
        // "zh" is refined below; other codes are folded into "en" by InitLocalStrings.
        lang = PreciseLocale.GetLanguageID().ToLower().Substring(0, 2);

        // Underscores become hyphens so the checks below match locales written either way.
        var systemLang = PreciseLocale.GetLanguageID().ToLower().Replace("_", "-");

        // An explicit script tag wins over the region, so "zh_Hans_HK" gives "zh-hans" even though
        // HK alone would mean Traditional.
        if (systemLang.Contains("zh-hant") || systemLang.Contains("zh-hans"))
        {
            if (systemLang.Contains("zh-hant"))
            {
                lang = "zh-hant";
            }
            else if (systemLang.Contains("zh-hans"))
            {
                lang = "zh-hans";
            }
        }
        else if (lang == "zh")
        {
            // With no script tag, only the TW, HK and MO regions pick Traditional; any other
            // region, or none, picks Simplified. For example, "zh_SG" gives "zh-hans".
            lang = systemLang.Contains("-tw") || systemLang.Contains("-hk") || systemLang.Contains("-mo") ? "zh-hant" : "zh-hans";
        }
    }

    /// <summary>
    /// An empty list leaves nothing changed. A null list or a null Text entry throws.
    /// </summary>
    void SetLocalStrings(List<Text> textFields, Dictionary<string, LocalString> localStringByLang)
    {
        foreach (var text in textFields)
        {
            SetLocalString(text, localStringByLang);
        }
    }

    /// <summary>
    /// Public so other code can localize a Text created at runtime with any of the dictionaries. It
    /// sets only the text and, when nonzero, the size.
    /// </summary>
    public void SetLocalString(Text textField, Dictionary<string, LocalString> localStringByLang)
    {
        // ToUpper changes the Latin phrases, so "Tap!" shows as "TAP!". Chinese characters have no
        // case and pass through unchanged.
        textField.text = localStringByLang[lang].text.ToUpper();

        // The zero check keeps each Text's inspector font size unless an entry gives its own.
        if (localStringByLang[lang].fontSize != 0)
        {
            textField.fontSize = localStringByLang[lang].fontSize;
        }
    }

    /// <summary>
    /// Builds every dictionary from scratch with the current fonts, replacing any earlier
    /// instances. It must run before any lookup, and again after the font fields change if the
    /// entries should use the new fonts.
    /// </summary>
    void InitLocalStrings()
    {
        //check unsupported lang
        if (lang != "zh-hans" && lang != "zh-hant")
        {
            // Every locale other than the two Chinese scripts falls back to English, so "ja" or
            // "de" display the English phrases.
            lang = "en";
        }

        //init dictionaries
        levelString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Level", enFont, 0) },
            { "zh-hans", new LocalString("等级", chSimpFont, 0) },
            { "zh-hant", new LocalString("等級", chTraFont, 0) }
        };

        // Each dictionary holds exactly the three keys that lang can take. Adding a language means
        // adding its key to every dictionary here and letting that code through the fallback check
        // above.
        offlineIncomeString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Offline Income", enFont, 0) },
            { "zh-hans", new LocalString("离线奖励", chSimpFont, 0) },
            { "zh-hant", new LocalString("離線獎勵", chTraFont, 0) }
        };

        tapString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Tap!", enFont, 0) },
            { "zh-hans", new LocalString("点击!", chSimpFont, 0) },
            { "zh-hant", new LocalString("點擊!", chTraFont, 0) }
        };

        collectString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Collect", enFont, 0) },
            { "zh-hans", new LocalString("收集", chSimpFont, 0) },
            { "zh-hant", new LocalString("收集", chTraFont, 0) }
        };

        collectX2String = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Collect x2", enFont, 0) },
            { "zh-hans", new LocalString("收集 x2", chSimpFont, 0) },
            { "zh-hant", new LocalString("收集 x2", chTraFont, 0) }
        };

        paddleString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Paddle", enFont, 0) },
            { "zh-hans", new LocalString("挡板", chSimpFont, 0) },
            { "zh-hant", new LocalString("擋板", chTraFont, 0) }
        };

        ballString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Ball", enFont, 0) },
            { "zh-hans", new LocalString("球", chSimpFont, 0) },
            { "zh-hant", new LocalString("球", chTraFont, 0) }
        };

        hitScoreString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Hit Score", enFont, 0) },
            { "zh-hans", new LocalString("击分", chSimpFont, 0) },
            { "zh-hant", new LocalString("擊分", chTraFont, 0) }
        };

        reactionString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Reaction", enFont, 0) },
            { "zh-hans", new LocalString("反应", chSimpFont, 0) },
            { "zh-hant", new LocalString("反應", chTraFont, 0) }
        };

        speedString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Speed", enFont, 0) },
            { "zh-hans", new LocalString("速度", chSimpFont, 0) },
            { "zh-hant", new LocalString("速度", chTraFont, 0) }
        };

        offlineString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Offline", enFont, 0) },
            { "zh-hans", new LocalString("离线", chSimpFont, 0) },
            { "zh-hant", new LocalString("離線", chTraFont, 0) }
        };

        // The trailing newline survives ToUpper, so anything appended to the Text after this
        // phrase starts on a second line.
        lvlString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("LVL\n", enFont, 0) },
            { "zh-hans", new LocalString("等级\n", chSimpFont, 0) },
            { "zh-hant", new LocalString("等級\n", chTraFont, 0) }
        };

        settingsString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Settings", enFont, 0) },
            { "zh-hans", new LocalString("设置", chSimpFont, 0) },
            { "zh-hant", new LocalString("設置", chTraFont, 0) }
        };

        bonusString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Bonus", enFont, 0) },
            { "zh-hans", new LocalString("奖金", chSimpFont, 0) },
            { "zh-hant", new LocalString("獎金", chTraFont, 0) }
        };

        incomeX2String = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Income x2", enFont, 0) },
            { "zh-hans", new LocalString("收入 x2", chSimpFont, 0) },
            { "zh-hant", new LocalString("收入 x2", chTraFont, 0) }
        };

        speedX2String = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Speed x2", enFont, 0) },
            { "zh-hans", new LocalString("速度 x2", chSimpFont, 0) },
            { "zh-hant", new LocalString("速度 x2", chTraFont, 0) }
        };

        rngLvlUpString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Rnd lvl up", enFont, 0) },
            { "zh-hans", new LocalString("随机升级", chSimpFont, 0) },
            { "zh-hant", new LocalString("隨機升級", chTraFont, 0) }
        };

        levelUpBonusString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Level up bonus", enFont, 0) },
            { "zh-hans", new LocalString("升级奖励", chSimpFont, 0) },
            { "zh-hant", new LocalString("升級獎勵", chTraFont, 0) }
        };

        energyString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Energy", enFont, 0) },
            { "zh-hans", new LocalString("能量", chSimpFont, 0) },
            { "zh-hant", new LocalString("能量", chTraFont, 0) }
        };

        // Rating-dialog phrases are used like the others: look up by lang, read text and font.
        R_TITLE = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Rate Pong Idle", enFont, 0) },
            { "zh-hans", new LocalString("评价 Pong Idle", chSimpFont, 0) },
            { "zh-hant", new LocalString("評價 Pong Idle", chTraFont, 0) }
        };

        R_MESSAGE = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("How would you rate Pong Idle?", enFont, 0) },
            { "zh-hans", new LocalString("愿意给 Pong Idle?好评吗？", chSimpFont, 0) },
            { "zh-hant", new LocalString("願意給 Pong Idle?好評嗎？", chTraFont, 0) }
        };

        R_LOW_RATING_MESSAGE = new Dictionary<string, LocalString>
        {
            {
                "en",
                new LocalString("That's bad. Would you like to give us some feedback instead?", enFont, 0)
            },
            { "zh-hans", new LocalString("天啊..那你愿意给我们一些反馈吗？", chSimpFont, 0) },
            { "zh-hant", new LocalString("天啊..那你願意給我們一些回饋嗎？", chTraFont, 0) }
        };

        R_HIGH_RATING_MESSAGE = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Awesome! Let's do it!", enFont, 0) },
            { "zh-hans", new LocalString("太棒了！", chSimpFont, 0) },
            { "zh-hant", new LocalString("太棒了！", chTraFont, 0) }
        };

        R_POSTPONE_BUTTON_LABEL = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Not Now", enFont, 0) },
            { "zh-hans", new LocalString("还没好", chSimpFont, 0) },
            { "zh-hant", new LocalString("還沒好", chTraFont, 0) }
        };

        R_REFUSE_BUTTON_LABEL = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Don't Ask Again", enFont, 0) },
            { "zh-hans", new LocalString("不再询问", chSimpFont, 0) },
            { "zh-hant", new LocalString("不再詢問", chTraFont, 0) }
        };

        R_RATE_BUTTON_LABEL = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Rate Now!", enFont, 0) },
            { "zh-hans", new LocalString("现在评价！", chSimpFont, 0) },
            { "zh-hant", new LocalString("現在評價！", chTraFont, 0) }
        };

        R_CANCEL_BUTTON_LABEL = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Cancel", enFont, 0) },
            { "zh-hans", new LocalString("取消", chSimpFont, 0) },
            { "zh-hant", new LocalString("取消", chTraFont, 0) }
        };

        R_FEEDBACK_BUTTON_LABEL = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Send Feedback", enFont, 0) },
            { "zh-hans", new LocalString("反馈", chSimpFont, 0) },
            { "zh-hant", new LocalString("回饋", chTraFont, 0) }
        };

        // Both Chinese entries carry the same text and differ only in the font they reference.
        freeString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Free", enFont, 0) },
            { "zh-hans", new LocalString("免费领取", chSimpFont, 0) },
            { "zh-hant", new LocalString("免费领取", chTraFont, 0) }
        };

        upgradeString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Upgrade", enFont, 0) },
            { "zh-hans", new LocalString("立即升级", chSimpFont, 0) },
            { "zh-hant", new LocalString("立即升级", chTraFont, 0) }
        };

        newSkinString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("New skin", enFont, 0) },
            { "zh-hans", new LocalString("新皮肤", chSimpFont, 0) },
            { "zh-hant", new LocalString("新皮膚", chTraFont, 0) }
        };

        newCollectableString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("New collectable", enFont, 0) },
            { "zh-hans", new LocalString("新收集品", chSimpFont, 0) },
            { "zh-hant", new LocalString("新收集品", chTraFont, 0) }
        };

        collectionString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Collection", enFont, 0) },
            { "zh-hans", new LocalString("收集品", chSimpFont, 0) },
            { "zh-hant", new LocalString("收集品", chTraFont, 0) }
        };

        // Public and built here, but SetStringsToFields has no call for the sell list, so those
        // Text fields keep their inspector text unless other code passes them to SetLocalString.
        sellString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Sell", enFont, 0) },
            { "zh-hans", new LocalString("出售", chSimpFont, 0) },
            { "zh-hant", new LocalString("出售", chTraFont, 0) }
        };

        rewardString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Reward", enFont, 0) },
            { "zh-hans", new LocalString("奖励", chSimpFont, 0) },
            { "zh-hant", new LocalString("獎勵", chTraFont, 0) }
        };

        backgroundString = new Dictionary<string, LocalString>
        {
            { "en", new LocalString("Background", enFont, 0) },
            { "zh-hans", new LocalString("背景图案", chSimpFont, 0) },
            { "zh-hant", new LocalString("背景圖案", chTraFont, 0) }
        };
    }
}

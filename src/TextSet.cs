/*
 * Holds every display string and dialogue key for the game in one lazily created shared instance.
 * The language is fixed once, in the constructor, from the system language, and that choice
 * decides which of two dictionaries is built. Callers fetch strings by key and get an empty string
 * when a key is missing. The score-based methods turn a lovePoint and a score into a dialogue key
 * or an audio key through the same banding, so the text and audio for a result stay paired as long
 * as both keep that banding.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextSet {
    private static TextSet textSet; // シングルトンインスタンス

    private Dictionary<string, string> textDic; // テキストデータ格納
    private bool isJP;  //日本語か？

    // 初期化
    private TextSet() {
        // Only an exact Japanese system language sets the flag; otherwise isJP keeps its default
        // of false, so every other language gets the English table.
        if(Application.systemLanguage == SystemLanguage.Japanese) {
            isJP = true;
        }

        // 日本語の場合
        if(isJP) {
            //同意書
            string attention = "";
            // The agreement body is built by appending pieces whose embedded "\n" breaks give the
            // paragraph spacing shown in the notice scene's body Text.
            attention += "\"湯切浪漫\"(以下本ゲームと言います)は、お使いの端末を傾けてプレイするアプリとなっております。";
            attention += "\n重大な事故や破損等の原因となる可能性が御座いますので、必ず以下の注意事項の遵守に同意して頂きます。";
            attention += "\n\n\n尚、本ゲームの利用に関して、利用者に何らかの損失、損害等が発生した場合でも(有)サンプルゲームスは一切の賠償責任を負わないものとします。";
            attention += "\n\n\n•お使いの端末をしっかり握り、手から離さない事。";
            attention += "\n\n•汗等で滑る可能性が御座いますので、必ず手を乾燥させた状態で遊ぶ事。";
            // The table that follows holds UI keys, dialogue keys in the form "_Serifu_0L_NN", and
            // matching "_Audio" keys whose values GetTextAudio returns. Both language branches
            // must carry the same key set, because callers look keys up without knowing the
            // language, and a key present in only one table returns empty in the other.
            attention += "\n\n•お使いの端末の説明書に従った取り扱い方法を守る事。";

            // データ作成
            textDic = new Dictionary<string, string>() {
                {"_attention",    attention},
                {"_agree",        "同意"},
                {"_Safety",        "使用上の注意"},
                {"_DefName",       "タキオ"},
                {"_Serifu_00_00",  "好きになっちゃった♡"},
                {"_Serifu_00_01",  "ん…。強引なんだからぁ。"},
                {"_Serifu_00_02",  "もう一回してみる…？"},
                {"_Serifu_00_03",  "見直したかも…。"},
                {"_Serifu_00_04",  "うーん。微妙…。"},
                {"_Serifu_00_05",  "...やっぱり下手。"},
                {"_Serifu_00_06",  "そろそろ帰れば～？"},
                {"_Serifu_00_07",  "もう…。顔も見たくない…。"},
                {"_Serifu_00_08",  "うぇ…。気持ち悪い。"},
                {"_Serifu_00_09",  "とっとと帰れーー！"},
                {"_Serifu_00_10",  "もー！二度とするなー！"},
                {"_Serifu_01_00",  "大好きだよ♡"},
                {"_Serifu_01_01",  "はまっちゃいそう♡"},
                {"_Serifu_01_02",  "もう一回しようか♪"},
                {"_Serifu_01_03",  "好きになっちゃった。"},
                {"_Serifu_01_04",  "まぁまぁかな…。"},
                {"_Serifu_01_05",  "…初めてなの？"},
                {"_Serifu_01_06",  "なんか冷めたぁ～。"},
                {"_Serifu_01_07",  "もう帰る～。"},
                {"_Serifu_01_08",  "今日で終わりにする？"},
                {"_Serifu_01_09",  "ケンカ売ってんのかー！"},
                {"_Serifu_01_10",  "もーー！ふざけんなー！"},
                {"_Serifu_02_00",  "もう好きにしてぇ♡"},
                {"_Serifu_02_01",  "離れたくないよぉ♡"},
                {"_Serifu_02_02",  "もっとしてよぉ♡"},
                {"_Serifu_02_03",  "癒されたぁ♪"},
                {"_Serifu_02_04",  "機嫌悪いのぉ？"},
                {"_Serifu_02_05",  "…何かあったのぉ。"},
                {"_Serifu_02_06",  "浮気…してる？"},
                {"_Serifu_02_07",  "今日はもう帰る～。"},
                {"_Serifu_02_08",  "別れたいの…？"},
                {"_Serifu_02_09",  "何してんのよぉー！"},
                {"_Serifu_02_10",  "もーー！ばかぁーーー！！"},
                {"_Serifu_03_00",  "いくじなしっ！！"},
                {"_Serifu_03_01",  "指一本で触っても駄目っ！"},
                {"_Serifu_04_00",  "もっとしよっ？"},
                {"_Serifu_04_01",  "もう一回しよっか？"},
                {"_Serifu_04_02",  "まだするの〜？"},
                {"_Serifu_05_00",  "Kiss...しよっか？"},
                {"_Serifu_00_00_Audio",  "_00_00"},
                {"_Serifu_00_01_Audio",  "_00_01"},
                {"_Serifu_00_02_Audio",  ""},
                {"_Serifu_00_03_Audio",  "_00_03"},
                {"_Serifu_00_04_Audio",  "_00_04"},
                {"_Serifu_00_05_Audio",  "_00_05"},
                {"_Serifu_00_06_Audio",  ""},
                {"_Serifu_00_07_Audio",  "_00_07"},
                {"_Serifu_00_08_Audio",  "_00_08"},
                {"_Serifu_00_09_Audio",  "_00_09"},
                {"_Serifu_00_10_Audio",  "_00_10"},
                {"_Serifu_01_00_Audio",  "_01_00"},
                {"_Serifu_01_01_Audio",  "_01_01"},
                {"_Serifu_01_02_Audio",  "_04_01"},
                {"_Serifu_01_03_Audio",  "_01_03"},
                {"_Serifu_01_04_Audio",  "_01_04"},
                {"_Serifu_01_05_Audio",  "_01_05"},
                {"_Serifu_01_06_Audio",  "_01_06"},
                {"_Serifu_01_07_Audio",  "_01_07"},
                {"_Serifu_01_08_Audio",  "_01_08"},
                {"_Serifu_01_09_Audio",  "_01_09"},
                {"_Serifu_01_10_Audio",  "_01_10"},
                {"_Serifu_02_00_Audio",  "_02_00"},
                {"_Serifu_02_01_Audio",  "_02_01"},
                {"_Serifu_02_02_Audio",  ""},
                {"_Serifu_02_03_Audio",  "_02_03"},
                {"_Serifu_02_04_Audio",  "_02_04"},
                {"_Serifu_02_05_Audio",  "_02_05"},
                {"_Serifu_02_06_Audio",  "_02_06"},
                {"_Serifu_02_07_Audio",  "_02_07"},
                {"_Serifu_02_08_Audio",  "_02_08"},
                {"_Serifu_02_09_Audio",  "_02_09"},
                {"_Serifu_02_10_Audio",  "_02_10"},
                {"_Serifu_03_00_Audio",  "_03_00"},
                {"_Serifu_03_01_Audio",  "_03_01"},
                {"_Serifu_04_00_Audio",  "_04_00"},
                {"_Serifu_04_01_Audio",  "_04_01"},
                {"_Serifu_04_02_Audio",  "_04_02"},
                {"_Serifu_05_00_Audio",  "_05_00"}
            };
        // そうでない場合
        } else {
            //同意書
            string attention = "";
            // The English agreement uses the same "_attention" key, so NoticeSceneController
            // fetches it without any language check.
            attention += "To avoid the risk of serious accident or damage ";
            attention += "\nwhen playing \"YUKIRI ROMAN\" (hereafter referred toas \"this game\")," +
                " the User agrees to abide by the following terms.";
            attention += "\nPlease note that Sample Games Inc., shall not be liableto the " +
                "User for any loss or damage which may arisefrom the use of this game.";
            attention += "\n\n\n・Hold the Your Terminal firmly and avoid dropping it.";
            attention += "\n・Moisture (perspiration, etc.) may cause the Your Terminal" +
                " to slip. Please be sure hands are dry when using this game.";
            attention += "\n・Please read and follow all instructions in the Your " +
                "Terminal User Guide.\n";

            // データ作成
            textDic = new Dictionary<string, string>() {
                {"_attention",    attention                      },
                {"_agree",        "agree"                        },
                {"_Safety",        "Safety Guidline"              },
                {"_DefName",       "Tac"                          },
                {"_Serifu_00_00",  "I think I love you."          },
                {"_Serifu_00_01",  "Ooh, you're so... forceful!"  },
                {"_Serifu_00_02",  "Want to do that again?"       },
                {"_Serifu_00_03",  "I see you in a\n" +
                                    " whole new light now..."        },
                {"_Serifu_00_04",  "Hmm.\n" +
                                    " I'm not sure about that one..."},
                {"_Serifu_00_05",  "Just what I thought. Hopeless!" },
                {"_Serifu_00_06",  "Isn't it time you were going?"  },
                {"_Serifu_00_07",  "Grr... \n" +
                                    "I can't even look at you anymore!"},
                {"_Serifu_00_08",  "*gag* That was gross."         },
                {"_Serifu_00_09",  "Just leave!"                      },
                {"_Serifu_00_10",  "Don't ever do that again!"        },
                {"_Serifu_01_00",  "I love you!"                    },
                {"_Serifu_01_01",  "I don't think I could \n" +
                                    "ever get enough of that..."},
                {"_Serifu_01_02",  "Let's do that again!"       },
                {"_Serifu_01_03",  "I think I might fall in love\n" +
                                    "with you..."        },
                {"_Serifu_01_04",  "I guess that was all right."   },
                {"_Serifu_01_05",  "You haven't ever kissed before,\n" +
                                    "have you?"  },
                {"_Serifu_01_06",  "Just forget it.\n" +
                                    "I'm not in the mood anymore..."},
                {"_Serifu_01_07",  "I'm going home."               },
                {"_Serifu_01_08",  "I don't think we should\n" +
                                    "see each other again..."},
                {"_Serifu_01_09",  "Are you trying to make me mad?!"   },
                {"_Serifu_01_10",  "What the heck was\n" +
                                    "that supposed to be?!"},
                {"_Serifu_02_00",  "I'm putty in your hands now."          },
                {"_Serifu_02_01",  "I just want to stay\n" +
                                    "like this forever..."  },
                {"_Serifu_02_02",  "Don't stop now!"                        },
                {"_Serifu_02_03",  "Mmm... That's just what\n" +
                                    "I've been needing." },
                {"_Serifu_02_04",  "Are you in a bad\n" +
                                    "mood or something?"                 },
                {"_Serifu_02_05",  "Had a bad day?"                        },
                {"_Serifu_02_06",  "Are you cheating on me?"               },
                {"_Serifu_02_07",  "I've had enough.\n" +
                                    "I'm leaving."                 },
                {"_Serifu_02_08",  "What,\n" +
                                    "do you want tobreak up?"     },
                {"_Serifu_02_09",  "Hey! What do you think\n" +
                                    "you're doing?!"        },
                {"_Serifu_02_10",  "You idiot!"                      },
                {"_Serifu_03_00",  "You big chicken!"                },
                {"_Serifu_03_01",  "Just touching me with your\n" +
                                    " finger isn't going to do it!"},
                {"_Serifu_04_00",  "Could you do more?"                      },
                {"_Serifu_04_01",  "Do you do more?"                      },
                {"_Serifu_04_02",  "Do you still continue Kiss?"             },
                {"_Serifu_05_00",  "Will you kiss me?"                       },
                {"_Serifu_00_00_Audio",  "_00_00"},
                {"_Serifu_00_01_Audio",  "_00_01"},
                {"_Serifu_00_02_Audio",  ""},
                {"_Serifu_00_03_Audio",  "_00_03"},
                {"_Serifu_00_04_Audio",  "_00_04"},
                {"_Serifu_00_05_Audio",  "_00_05"},
                {"_Serifu_00_06_Audio",  ""},
                {"_Serifu_00_07_Audio",  "_00_07"},
                {"_Serifu_00_08_Audio",  "_00_08"},
                {"_Serifu_00_09_Audio",  "_00_09"},
                {"_Serifu_00_10_Audio",  "_00_10"},
                {"_Serifu_01_00_Audio",  "_01_00"},
                {"_Serifu_01_01_Audio",  "_01_01"},
                {"_Serifu_01_02_Audio",  ""},
                {"_Serifu_01_03_Audio",  "_01_03"},
                {"_Serifu_01_04_Audio",  "_01_04"},
                {"_Serifu_01_05_Audio",  "_01_05"},
                {"_Serifu_01_06_Audio",  "_01_06"},
                {"_Serifu_01_07_Audio",  "_01_07"},
                {"_Serifu_01_08_Audio",  "_01_08"},
                {"_Serifu_01_09_Audio",  "_01_09"},
                {"_Serifu_01_10_Audio",  "_01_10"},
                {"_Serifu_02_00_Audio",  "_02_00"},
                {"_Serifu_02_01_Audio",  "_02_01"},
                {"_Serifu_02_02_Audio",  ""},
                {"_Serifu_02_03_Audio",  "_02_03"},
                {"_Serifu_02_04_Audio",  "_02_04"},
                {"_Serifu_02_05_Audio",  "_02_05"},
                {"_Serifu_02_06_Audio",  "_02_06"},
                {"_Serifu_02_07_Audio",  "_02_07"},
                {"_Serifu_02_08_Audio",  "_02_08"},
                {"_Serifu_02_09_Audio",  "_02_09"},
                {"_Serifu_02_10_Audio",  "_02_10"},
                {"_Serifu_03_00_Audio",  "_03_00"},
                {"_Serifu_03_01_Audio",  "_03_01"},
                {"_Serifu_04_00_Audio",  "_04_00"},
                {"_Serifu_04_01_Audio",  "_04_01"},
                {"_Serifu_04_02_Audio",  "_04_02"},
                {"_Serifu_05_00_Audio",  "_05_00"}
            };
        }
    }
    // 日本語かどうか
    public bool IsJP {
        // Reflects the choice made once in the constructor; because the instance is cached, it
        // does not change while the process runs. NoticeSceneController reads it to pick the body
        // layout.
        get { return isJP; }
    }
    // 取得
    public static TextSet GetInstance() {
        // The first call builds the instance and reads the system language at that moment; later
        // calls return the same object, so a language change while running is not picked up.
        if(textSet == null) {
            textSet = new TextSet();
        }
        return textSet;
    }
    // キーに対応したtextを返す
    public string GetText(string key) {
        // A missing key is logged and turned into string.Empty instead of the KeyNotFoundException
        // the indexer would throw, so a caller's Text shows blank rather than failing.
        if(!textDic.ContainsKey(key)) {
            Debug.Log("Notfound = "+key);
            return string.Empty;
        }
        return textDic[key];
    }
    //hitpoint-2で各セリフを取得
    public string GetText(string name_, int lovePoint_, int score_) {
        int hitPoint2 = 0;
        // The perfect-score case is tested first and only at lovePoint_ 2, giving band 11; a 100
        // at any other lovePoint_ falls to band 0. The rest step down by ten: 95 and above
        // (including above 100) gives 0, 90–94 gives 1, 80–89 gives 2, and so on to 10–19 giving
        // 9, while anything below 10, negatives included, gives 10.
        if(score_ == 100 && lovePoint_ == 2)            hitPoint2 = 11;
        else if(95 <= score_)                          hitPoint2 = 0;
        else if(90 <= score_)                          hitPoint2 = 1;
        else if(80 <= score_)                          hitPoint2 = 2;
        else if(70 <= score_)                          hitPoint2 = 3;
        else if(60 <= score_)                          hitPoint2 = 4;
        else if(50 <= score_)                          hitPoint2 = 5;
        else if(40 <= score_)                          hitPoint2 = 6;
        else if(30 <= score_)                          hitPoint2 = 7;
        else if(20 <= score_)                          hitPoint2 = 8;
        else if(10 <= score_)                          hitPoint2 = 9;
        else                                        hitPoint2 = 10;

        string serifu = string.Empty;

        if(hitPoint2 == 11) {
            if(isJP) {
                serifu = name_ + "の事\n大好きだよ♡";
            } else {
                serifu = "I love " + name_;
            }
        } else {
            string key = string.Empty;

            // lovePoint_ is written after a literal "_0", so only 0–9 form a two-digit group; band
            // 10 already has two digits and needs no zero pad. For example, lovePoint_ 1 with
            // score 85 gives band 2 and "_Serifu_01_02", and lovePoint_ 0 with score 3 gives band
            // 10 and "_Serifu_00_10". The table has bands 00–10 only for lovePoint_ 0–2; 3 has
            // 00–01, 4 has 00–02 and 5 has 00, so other pairs come back empty.
            if(10 <= hitPoint2)    key = "_Serifu_0" + lovePoint_.ToString() + "_" + hitPoint2.ToString();
            else            key = "_Serifu_0" + lovePoint_.ToString() + "_0" + hitPoint2.ToString();
            // Goes through the single-key GetText, so an absent key is logged and returns
            // string.Empty.
            serifu = GetText(key);
        }
        return serifu;
    }
    //hitpoint-2で各音声のファイル名を取得
    public string GetTextAudio(int lovePoint_, int score_) {
        // Repeats GetText's banding line for line; changing one without the other would pair a
        // dialogue line with another band's audio.
        int hitPoint2 = 0;
        if(score_ == 100 && lovePoint_ == 2)            hitPoint2 = 11;
        else if(95 <= score_)                          hitPoint2 = 0;
        else if(90 <= score_)                          hitPoint2 = 1;
        else if(80 <= score_)                          hitPoint2 = 2;
        else if(70 <= score_)                          hitPoint2 = 3;
        else if(60 <= score_)                          hitPoint2 = 4;
        else if(50 <= score_)                          hitPoint2 = 5;
        else if(40 <= score_)                          hitPoint2 = 6;
        else if(30 <= score_)                          hitPoint2 = 7;
        else if(20 <= score_)                          hitPoint2 = 8;
        else if(10 <= score_)                          hitPoint2 = 9;
        else                                        hitPoint2 = 10;

        string serifuFile = string.Empty;

        if(hitPoint2 == 11) {
            // Band 11 uses one fixed key regardless of name, instead of building it from
            // lovePoint_ and the band.
            string key = "_Serifu_03_11_Audio";
            serifuFile = GetText(key);
        } else {
            string key = string.Empty;

            // Builds the same key as the text lookup with "_Audio" appended. For example,
            // lovePoint_ 2 with score 72 gives band 3 and "_Serifu_02_03_Audio".
            if(10 <= hitPoint2)    key = "_Serifu_0" + lovePoint_.ToString() + "_" + hitPoint2.ToString()+"_Audio";
            else            key = "_Serifu_0" + lovePoint_.ToString() + "_0" + hitPoint2.ToString()+"_Audio";
            serifuFile = GetText(key);
        }
        return serifuFile;
    }
}

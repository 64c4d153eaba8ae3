/*
 * Builds key-to-text translation tables from XML update files, where the K and V nodes under root
 * are paired by their position, and applies them to the game's static data tables. SetLanguage
 * reloads the common translation, rebuilds the lazily parsed client dictionary, reads a language
 * pack and hands it to LoadLanguagePackage. That method parks the pack in the static CurrentPack
 * and runs Translate over a fixed list of source types. For each entry, Translate swaps the Name
 * and each TextList text that match a key, then calls Initialize. getInstance lazily creates one
 * persistent component holder.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// The GameObject created by getInstance, kept across scene loads by DontDestroyOnLoad.
    /// </summary>
    private static GameObject _languageManager = null;

    /// <summary>
    /// Only changed by a SetLanguage call that passes the Default and play-mode checks;
    /// RenewLanguageVersionData reapplies it.
    /// </summary>
    private static LanguageType _currentLanguage;

    /// <summary>
    /// Holds a pack only while LoadLanguagePackage runs; Translate reads it, so Translate needs it
    /// to be non-null.
    /// </summary>
    private static Dictionary<string, string> CurrentPack;
    private static Dictionary<string, string> _ClientTranslateDic;

    public static Dictionary< string, string > ClientTranslateDic
    {
        get
        {
            // The first read parses the file; K[i] is paired with V[i], so the third K takes the
            // third V.
            if( _ClientTranslateDic == null ) {
                var text      = System.Text.Encoding.UTF8.GetString( UpdateManager.GetUpdateFileData( "Data/ClientTranslation" ));
                var xmlScript = new XmlDocument();
                xmlScript.XmlResolver = null;
                xmlScript.LoadXml( text );
                var dicTemp = new Dictionary<string, string>();
                var k       = xmlScript.SelectSingleNode( "root" ).SelectNodes( "K" );
                var v       = xmlScript.SelectSingleNode( "root" ).SelectNodes( "V" );
                // A count mismatch throws before the cache is assigned, so the next read parses
                // the file again.
                if( k.Count != v.Count ) {
                    Logger.Log( "UILabel翻译错误" );
                    throw new Exception();
                }
                for( int i = 0; i < k.Count; i += 1 ) {
                    // Pairs with an empty value are left out, so the key keeps its untranslated
                    // text wherever this dictionary is applied.
                    if( string.IsNullOrEmpty( v[i].InnerText ))
                        continue;
                    dicTemp.Set( k[i].InnerText, v[i].InnerText );
                }
                _ClientTranslateDic = dicTemp;
            }
            return _ClientTranslateDic;
        }
    }

    private LanguageManager()
    {
    }

    /// <summary>
    /// The lazy check uses the static field, so only the first call creates and names the object.
    /// </summary>
    public static LanguageManager getInstance()
    {
        if(_languageManager == null )
        {
            _languageManager = new GameObject();

            _languageManager.name = "LanguageManager";

            _languageManager.AddComponent< LanguageManager >();

            DontDestroyOnLoad( _languageManager );
        }

        return _languageManager.GetComponent<LanguageManager>();
    }

    public static LanguageType GetCurrentLanguage()
    {
        return _currentLanguage;
    }

    public static void RenewLanguageVersionData( List< LanguageVersionData > dataList, List< int > changeList = null )
    {
        // The confirm callback reapplies the stored language and shows the success message once
        // that finishes.
        Confirm.Show( TranslationHelper.Translate( "Msg_UpdateAlert" ), TranslationHelper.Translate( "Msg_NewUpdate" ), ()=> {
            LanguageManager.SetLanguage(_currentLanguage, () => {
                UIManager.ShowMessage("Msg_UpdateSuccess");
            });
        } );
    }

    public static void SetLanguage( LanguageType lan, Action success = null ){
        // 更新正确的 common.xml
        TranslationHelper.ReloadTranslation( "common" );

        // Default stops after the common reload, so the language, the client dictionary and the
        // data tables stay unchanged.
        if( lan == LanguageType.Default )
            return ;

        if( Application.isPlaying == false )
            return;

        _currentLanguage = lan;

        // Clearing the cache before the property read forces Data/ClientTranslation to be parsed
        // again.
        _ClientTranslateDic = null;
        TranslationHelper.ResetLanguageText( ClientTranslateDic );
        
        // The pack file path is fixed and is not chosen by lan.
        var fileData = System.Text.Encoding.UTF8.GetString(UpdateManager.GetUpdateFileData("Data/outputzhTW"));

        var xmlScript = new XmlDocument();
        xmlScript.XmlResolver = null;
        xmlScript.LoadXml(fileData);
        
        var dicTemp = new Dictionary<string, string>();
        var k = xmlScript.SelectSingleNode( "root" ).SelectNodes( "K" );
        var v = xmlScript.SelectSingleNode( "root" ).SelectNodes( "V" );
        if( k.Count != v.Count ){
            Logger.Log( "outputzhTW翻译错误" );
            throw new Exception();
        }
        // Unlike the client dictionary, pairs with empty values are kept here, so a key can map to
        // an empty string.
        for( int i = 0; i < k.Count; i += 1 )
            dicTemp.Set( k[i].InnerText, v[i].InnerText );

        LoadLanguagePackage( dicTemp );
        NoviceSource.SetTranslate( ClientTranslateDic );
        // Runs only if every step above completes; any exception thrown earlier skips it.
        if( success != null )
            success();
    }

    private static void LoadLanguagePackage( Dictionary<string,string> transDic )
    {
        CurrentPack = transDic;

        // Each call walks one cached table; the pack applies to every table in the list.
        Translate<LoadingTipSource>();
        Translate<MobModelSource>();
        Translate<MobSource>();
        Translate<AbilitySource>();
        Translate<BattleStatusSource>();
        Translate<ItemSource>();
        Translate<HeroSource>();
        Translate<BattleSource>();
        Translate<CampaignSource>();
        Translate<StorySource>();
        Translate<BattleRuleSource>();
        Translate<QuestSource>();
        Translate<PetSource>();

        Translate<ZoneSource>();
        Translate<AdventureQuestGroupSource>();
        Translate<AdventureQuestSource>();
        Translate<TechnologySource>();
        Translate<MoneyHouseSource>();
        Translate<FeatureSource>();
        Translate<ShopSource>();
        Translate<SmithySource>();
        Translate<EventSource>();
        Translate<ThreadSource>();
        Translate<CopySource>();
        Translate<StoneSource>();
        Translate<RoleSource>();
        Translate<BasicRoleSource>();
        Translate<ReputationSource>();
        Translate<AirshipSource>();
        Translate<VentureLicenceSource>();
        Translate<ExploreSource>();
        Translate<TownSource>();
        Translate<SecretLandSource>();
        Translate<MealSource>();
        Translate<MealBuffSource>();
        Translate<MapChestSource>();
        Translate<NPCSource>();
        Translate<VIPBuySource>();

        Translate<TreasuremapSource>();
        Translate<TreasuremapEventSource>();
        Translate<SpecialActivitySource>();
        Translate<NPCGuardSource>();
        Translate<MiJingSource>();
        Translate<MiJingRoomSource>();
        Translate<ZoneStorySource>();
        Translate<MailTemplateSource>();

        Translate<HeroEntanglementSource>();
        Translate<RuneSource>();
        Translate<RuneSuitSource>();
        Translate<MoJingSource>();
        Translate<MoJingSuitSource>();
        Translate<GirlSource>();
        Translate<WorldQuestSource>();
        Translate<OnlineRewardSource>();
        Translate<LevelInvestmentSource>();
        Translate<SpecialShopSource>();

        Translate<GroupSource>();
        Translate<OnceRMBGiftSource>();
        Translate<AstrologySource>();
        Translate<WantedSource>();
        Translate<SciamachySource>();
        Translate<SpecialActivityCollectionSource>();
        Translate<RankingMatchScuffleSource>();
        Translate<DailyActivitySource>();
        Translate<GuildPointSource>();
        Translate<FollowerSource>();
        Translate<ShareSource>();
        // Clearing the pack means any later Translate call has no table to look up.
        CurrentPack = null;
    }

    public static void Translate<T>()where T:ISource,ILanguage,new() {
        var list = SourceCache<T>.GetSourceList();
        for(int i = 0; i < list.Count; i += 1) {
            var item = list[ i ];
            // Entries with a null Name are skipped whole, so their texts are not replaced and
            // Initialize is not called for them.
            if( item == null || item.Name == null )
                continue;
            // Replacement needs an exact key match; a name that has no key stays as it is.
            if( CurrentPack.ContainsKey( item.Name ) )
                item.Name = CurrentPack[ item.Name ];
            for( int j = 0; j < item.TextList.Count; j += 1) {
                var tag = item.TextList[ j ];
                if( CurrentPack.ContainsKey( tag.Text ) )
                    tag.Text = CurrentPack[ tag.Text ];
            }
            // Called after the name and texts are replaced, for every entry that was not skipped.
            item.Initialize();
        }
    }

    /// <summary>
    /// Initializes every entry of a table without translating; unlike Translate, it does not check
    /// for null entries.
    /// </summary>
    public static void Initialize<T>() where T : ISource, ILanguage, new() {
        var list = SourceCache<T>.GetSourceList();
        for( int i = 0; i < list.Count; i += 1 )
            list[ i ].Initialize();
    }
}

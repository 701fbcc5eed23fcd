/*
 * Loads the game's configuration tables from XML and keeps them in one shared GameData instance.
 * LoadAll is a Unity coroutine that fetches 24 files one after another through WWW and waits on
 * each download. It wraps the text in a DataStream, lets the matching row class's ToList parse it,
 * and indexes the rows by ID. Each table therefore exists twice: as a list in file row order and
 * as a dictionary keyed by ID, both holding the same row objects. Callers must run LoadAll as a
 * coroutine and wait for IsCompleted before reading fields, because tables not reached yet are
 * still null on the first run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
namespace FENDEZA
{
public class GameData
{
/// <summary>
/// Each table is a pair of fields: the plural list keeps rows in the order ToList read them, and
/// the singular dictionary maps each row's ID to that same object. LoadAll replaces both fields
/// when it reaches the table.
/// </summary>
public List<XPreLoad> PreLoads;
public Dictionary<int, XPreLoad> PreLoad;
public List<XPreLoad1> PreLoad1s;
public Dictionary<int, XPreLoad1> PreLoad1;
public List<XPreLoad10> PreLoad10s;
public Dictionary<int, XPreLoad10> PreLoad10;
public List<XPreLoad11> PreLoad11s;
public Dictionary<int, XPreLoad11> PreLoad11;
public List<XPreLoad12> PreLoad12s;
public Dictionary<int, XPreLoad12> PreLoad12;
public List<XPreLoad13> PreLoad13s;
public Dictionary<int, XPreLoad13> PreLoad13;
public List<XPreLoad14> PreLoad14s;
public Dictionary<int, XPreLoad14> PreLoad14;
public List<XPreLoad15> PreLoad15s;
public Dictionary<int, XPreLoad15> PreLoad15;
public List<XPreLoad16> PreLoad16s;
public Dictionary<int, XPreLoad16> PreLoad16;
public List<XPreLoad17> PreLoad17s;
public Dictionary<int, XPreLoad17> PreLoad17;
public List<XPreLoad18> PreLoad18s;
public Dictionary<int, XPreLoad18> PreLoad18;
public List<XPreLoad19> PreLoad19s;
public Dictionary<int, XPreLoad19> PreLoad19;
public List<XPreLoad2> PreLoad2s;
public Dictionary<int, XPreLoad2> PreLoad2;
public List<XPreLoad20> PreLoad20s;
public Dictionary<int, XPreLoad20> PreLoad20;
public List<XPreLoad3> PreLoad3s;
public Dictionary<int, XPreLoad3> PreLoad3;
public List<XPreLoad4> PreLoad4s;
public Dictionary<int, XPreLoad4> PreLoad4;
public List<XPreLoad5> PreLoad5s;
public Dictionary<int, XPreLoad5> PreLoad5;
public List<XPreLoad6> PreLoad6s;
public Dictionary<int, XPreLoad6> PreLoad6;
public List<XPreLoad7> PreLoad7s;
public Dictionary<int, XPreLoad7> PreLoad7;
public List<XPreLoad8> PreLoad8s;
public Dictionary<int, XPreLoad8> PreLoad8;
public List<XPreLoad9> PreLoad9s;
public Dictionary<int, XPreLoad9> PreLoad9;
/// <summary>
/// Card, Item and Seed follow the same list-plus-dictionary pattern as the preload tables, keyed by
/// the ID of XCard, XItem and XSeed.
/// </summary>
public List<XCard> Cards;
public Dictionary<int, XCard> Card;
public List<XItem> Items;
public Dictionary<int, XItem> Item;
public List<XSeed> Seeds;
public Dictionary<int, XSeed> Seed;
/// <summary>
/// Backing field for Data; stays null until Data is first read.
/// </summary>
private static GameData _gameData = null;
/// <summary>
/// Creates the instance on first access and returns that same object on every later access, so the
/// tables LoadAll fills through Data are the ones every other caller sees.
/// </summary>
public static GameData Data { get { if (_gameData == null) _gameData = new GameData(); return _gameData; } }
/// <summary>
/// Set to true only by the last step of LoadAll, after all 24 tables are indexed. This class never
/// sets it back to false, so during a second LoadAll run it stays true while tables are being
/// replaced.
/// </summary>
public bool IsCompleted { get; set; }
/// <summary>
/// Each yield hands control back to Unity until the current download finishes, so the files load
/// strictly in sequence while frames keep running. An exception at any step ends the iterator
/// there, which leaves IsCompleted false and every later table untouched.
/// </summary>
public System.Collections.IEnumerator LoadAll()
{
// Every load uses the Data/XML folder and a file named after its row class, passed through
// TPath.GetWWWPath before WWW fetches it.
WWW www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad.xml"));
                yield return www;
                       // The text is wrapped in a DataStream under the row class's name; the third
                       // argument is null for every table.
                       DataStream data0 = DataStream.Create("XPreLoad", www.text
                    , null);
                       // The WWW is disposed once its text is handed to DataStream and before
                       // parsing, so only one download is held at a time; www is then reused for
                       // the next file.
                       www.Dispose();
                       // ToList does not rethrow parse errors: it logs them and returns the rows
                       // read before the failing one, so this list can be shorter than the file
                       // with nothing reaching this coroutine.
                       PreLoads = XPreLoad.ToList(data0);
                       // A new dictionary replaces the previous one rather than clearing it, so
                       // code still holding the old reference keeps the old table.
                       PreLoad = new Dictionary<int, XPreLoad>();
                       // Dictionary.Add throws ArgumentException on a repeated ID. For IDs 1, 2,
                       // 2, the third row throws, the coroutine stops with PreLoad holding IDs 1
                       // and 2, and IsCompleted is never set.
                       for (var i = 0; i < PreLoads.Count; i++)
                            PreLoad.Add(PreLoads[i].ID, PreLoads[i]);
// XPreLoad1 goes through the same steps of fetching, waiting, disposing, parsing and indexing; its
// rows carry ID, Path and Name.
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad1.xml"));
                yield return www;
                       DataStream data1 = DataStream.Create("XPreLoad1", www.text
                    , null);
                       www.Dispose();
                       PreLoad1s = XPreLoad1.ToList(data1);
                       PreLoad1 = new Dictionary<int, XPreLoad1>();
                       for (var i = 0; i < PreLoad1s.Count; i++)
                            PreLoad1.Add(PreLoad1s[i].ID, PreLoad1s[i]);
// Tables load in text order of their names, so XPreLoad10 through XPreLoad19 come before
// XPreLoad2.
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad10.xml"));
                yield return www;
                       DataStream data2 = DataStream.Create("XPreLoad10", www.text
                    , null);
                       www.Dispose();
                       PreLoad10s = XPreLoad10.ToList(data2);
                       PreLoad10 = new Dictionary<int, XPreLoad10>();
                       for (var i = 0; i < PreLoad10s.Count; i++)
                            PreLoad10.Add(PreLoad10s[i].ID, PreLoad10s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad11.xml"));
                yield return www;
                       DataStream data3 = DataStream.Create("XPreLoad11", www.text
                    , null);
                       www.Dispose();
                       PreLoad11s = XPreLoad11.ToList(data3);
                       PreLoad11 = new Dictionary<int, XPreLoad11>();
                       for (var i = 0; i < PreLoad11s.Count; i++)
                            PreLoad11.Add(PreLoad11s[i].ID, PreLoad11s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad12.xml"));
                yield return www;
                       DataStream data4 = DataStream.Create("XPreLoad12", www.text
                    , null);
                       www.Dispose();
                       PreLoad12s = XPreLoad12.ToList(data4);
                       PreLoad12 = new Dictionary<int, XPreLoad12>();
                       for (var i = 0; i < PreLoad12s.Count; i++)
                            PreLoad12.Add(PreLoad12s[i].ID, PreLoad12s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad13.xml"));
                yield return www;
                       DataStream data5 = DataStream.Create("XPreLoad13", www.text
                    , null);
                       www.Dispose();
                       PreLoad13s = XPreLoad13.ToList(data5);
                       PreLoad13 = new Dictionary<int, XPreLoad13>();
                       for (var i = 0; i < PreLoad13s.Count; i++)
                            PreLoad13.Add(PreLoad13s[i].ID, PreLoad13s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad14.xml"));
                yield return www;
                       DataStream data6 = DataStream.Create("XPreLoad14", www.text
                    , null);
                       www.Dispose();
                       PreLoad14s = XPreLoad14.ToList(data6);
                       PreLoad14 = new Dictionary<int, XPreLoad14>();
                       for (var i = 0; i < PreLoad14s.Count; i++)
                            PreLoad14.Add(PreLoad14s[i].ID, PreLoad14s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad15.xml"));
                yield return www;
                       DataStream data7 = DataStream.Create("XPreLoad15", www.text
                    , null);
                       www.Dispose();
                       PreLoad15s = XPreLoad15.ToList(data7);
                       PreLoad15 = new Dictionary<int, XPreLoad15>();
                       for (var i = 0; i < PreLoad15s.Count; i++)
                            PreLoad15.Add(PreLoad15s[i].ID, PreLoad15s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad16.xml"));
                yield return www;
                       DataStream data8 = DataStream.Create("XPreLoad16", www.text
                    , null);
                       www.Dispose();
                       PreLoad16s = XPreLoad16.ToList(data8);
                       PreLoad16 = new Dictionary<int, XPreLoad16>();
                       for (var i = 0; i < PreLoad16s.Count; i++)
                            PreLoad16.Add(PreLoad16s[i].ID, PreLoad16s[i]);
// A failure in any earlier block means this fetch never starts, since the coroutine ends at the
// exception.
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad17.xml"));
                yield return www;
                       DataStream data9 = DataStream.Create("XPreLoad17", www.text
                    , null);
                       www.Dispose();
                       PreLoad17s = XPreLoad17.ToList(data9);
                       PreLoad17 = new Dictionary<int, XPreLoad17>();
                       for (var i = 0; i < PreLoad17s.Count; i++)
                            PreLoad17.Add(PreLoad17s[i].ID, PreLoad17s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad18.xml"));
                yield return www;
                       DataStream data10 = DataStream.Create("XPreLoad18", www.text
                    , null);
                       www.Dispose();
                       PreLoad18s = XPreLoad18.ToList(data10);
                       PreLoad18 = new Dictionary<int, XPreLoad18>();
                       for (var i = 0; i < PreLoad18s.Count; i++)
                            PreLoad18.Add(PreLoad18s[i].ID, PreLoad18s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad19.xml"));
                yield return www;
                       DataStream data11 = DataStream.Create("XPreLoad19", www.text
                    , null);
                       www.Dispose();
                       PreLoad19s = XPreLoad19.ToList(data11);
                       PreLoad19 = new Dictionary<int, XPreLoad19>();
                       for (var i = 0; i < PreLoad19s.Count; i++)
                            PreLoad19.Add(PreLoad19s[i].ID, PreLoad19s[i]);
// XPreLoad2 loads after XPreLoad19 and before XPreLoad20, following the name order used
// throughout.
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad2.xml"));
                yield return www;
                       DataStream data12 = DataStream.Create("XPreLoad2", www.text
                    , null);
                       www.Dispose();
                       PreLoad2s = XPreLoad2.ToList(data12);
                       PreLoad2 = new Dictionary<int, XPreLoad2>();
                       for (var i = 0; i < PreLoad2s.Count; i++)
                            PreLoad2.Add(PreLoad2s[i].ID, PreLoad2s[i]);
// XPreLoad20 is the last two-digit preload table; XPreLoad3 to XPreLoad9 follow it.
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad20.xml"));
                yield return www;
                       DataStream data13 = DataStream.Create("XPreLoad20", www.text
                    , null);
                       www.Dispose();
                       PreLoad20s = XPreLoad20.ToList(data13);
                       PreLoad20 = new Dictionary<int, XPreLoad20>();
                       for (var i = 0; i < PreLoad20s.Count; i++)
                            PreLoad20.Add(PreLoad20s[i].ID, PreLoad20s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad3.xml"));
                yield return www;
                       DataStream data14 = DataStream.Create("XPreLoad3", www.text
                    , null);
                       www.Dispose();
                       PreLoad3s = XPreLoad3.ToList(data14);
                       PreLoad3 = new Dictionary<int, XPreLoad3>();
                       for (var i = 0; i < PreLoad3s.Count; i++)
                            PreLoad3.Add(PreLoad3s[i].ID, PreLoad3s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad4.xml"));
                yield return www;
                       DataStream data15 = DataStream.Create("XPreLoad4", www.text
                    , null);
                       www.Dispose();
                       PreLoad4s = XPreLoad4.ToList(data15);
                       PreLoad4 = new Dictionary<int, XPreLoad4>();
                       for (var i = 0; i < PreLoad4s.Count; i++)
                            PreLoad4.Add(PreLoad4s[i].ID, PreLoad4s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad5.xml"));
                yield return www;
                       DataStream data16 = DataStream.Create("XPreLoad5", www.text
                    , null);
                       www.Dispose();
                       PreLoad5s = XPreLoad5.ToList(data16);
                       PreLoad5 = new Dictionary<int, XPreLoad5>();
                       for (var i = 0; i < PreLoad5s.Count; i++)
                            PreLoad5.Add(PreLoad5s[i].ID, PreLoad5s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad6.xml"));
                yield return www;
                       DataStream data17 = DataStream.Create("XPreLoad6", www.text
                    , null);
                       www.Dispose();
                       PreLoad6s = XPreLoad6.ToList(data17);
                       PreLoad6 = new Dictionary<int, XPreLoad6>();
                       for (var i = 0; i < PreLoad6s.Count; i++)
                            PreLoad6.Add(PreLoad6s[i].ID, PreLoad6s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad7.xml"));
                yield return www;
                       DataStream data18 = DataStream.Create("XPreLoad7", www.text
                    , null);
                       www.Dispose();
                       PreLoad7s = XPreLoad7.ToList(data18);
                       PreLoad7 = new Dictionary<int, XPreLoad7>();
                       for (var i = 0; i < PreLoad7s.Count; i++)
                            PreLoad7.Add(PreLoad7s[i].ID, PreLoad7s[i]);
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad8.xml"));
                yield return www;
                       DataStream data19 = DataStream.Create("XPreLoad8", www.text
                    , null);
                       www.Dispose();
                       PreLoad8s = XPreLoad8.ToList(data19);
                       PreLoad8 = new Dictionary<int, XPreLoad8>();
                       for (var i = 0; i < PreLoad8s.Count; i++)
                            PreLoad8.Add(PreLoad8s[i].ID, PreLoad8s[i]);
// XPreLoad9 closes the preload tables; the three game tables after it follow the same steps.
www = new WWW(TPath.GetWWWPath("Data/XML/XPreLoad9.xml"));
                yield return www;
                       DataStream data20 = DataStream.Create("XPreLoad9", www.text
                    , null);
                       www.Dispose();
                       PreLoad9s = XPreLoad9.ToList(data20);
                       PreLoad9 = new Dictionary<int, XPreLoad9>();
                       for (var i = 0; i < PreLoad9s.Count; i++)
                            PreLoad9.Add(PreLoad9s[i].ID, PreLoad9s[i]);
// Cards holds XCard rows of seven columns each; Card indexes them by XCard.ID.
www = new WWW(TPath.GetWWWPath("Data/XML/XCard.xml"));
                yield return www;
                       DataStream data21 = DataStream.Create("XCard", www.text
                    , null);
                       www.Dispose();
                       Cards = XCard.ToList(data21);
                       Card = new Dictionary<int, XCard>();
                       for (var i = 0; i < Cards.Count; i++)
                            Card.Add(Cards[i].ID, Cards[i]);
// XItem rows carry eleven columns; Item looks them up by XItem.ID.
www = new WWW(TPath.GetWWWPath("Data/XML/XItem.xml"));
                yield return www;
                       DataStream data22 = DataStream.Create("XItem", www.text
                    , null);
                       www.Dispose();
                       Items = XItem.ToList(data22);
                       Item = new Dictionary<int, XItem>();
                       for (var i = 0; i < Items.Count; i++)
                            Item.Add(Items[i].ID, Items[i]);
// XSeed is the last table fetched; once Seed is built, every list and dictionary field of this
// class is assigned.
www = new WWW(TPath.GetWWWPath("Data/XML/XSeed.xml"));
                yield return www;
                       DataStream data23 = DataStream.Create("XSeed", www.text
                    , null);
                       www.Dispose();
                       Seeds = XSeed.ToList(data23);
                       Seed = new Dictionary<int, XSeed>();
                       for (var i = 0; i < Seeds.Count; i++)
                            Seed.Add(Seeds[i].ID, Seeds[i]);
// Reached only when all 24 downloads, parses and index builds above ran without an exception, so
// true means every table field is assigned.
IsCompleted = true;
}
}
}

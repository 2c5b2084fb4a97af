// Stand-ins for the publisher's SDK, which can't be had here.
// GBNHZshow and GBNHZinit are its ad service: a plain stand-in with no ads: Show logs the placement
// it was asked for and shows nothing; the loader tells each listener at once that no ads loaded.
// GBNCloud is its cloud spreadsheet server: a small working replacement: a book is a folder under
// the folder that GBNCLOUD_DIR names, a sheet a CSV file in it with a header row of field names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using UnityEngine;

public class GBNHZshow
{
	static GBNHZshow instance;
	public static GBNHZshow Instance => instance ??= new GBNHZshow();

	/// <summary>The placements asked for, in order.</summary>
	public readonly List<string> asked = new List<string>();

	public void Show(string placement)
	{
		asked.Add(placement);
		Debug.Log("ad placement asked for: " + placement);
	}
}

public static class GBNHZinit
{
	public static void AddOnLoadListener(Action<bool> listener) => listener(false);

	// Listeners are told at once and never kept, so there is nothing to remove.
	public static void RemoveOnLoadListener(Action<bool> listener) { }
}

public static class GBNCloud
{
	static string Book(string bookId) => Path.Combine(Environment.GetEnvironmentVariable("GBNCLOUD_DIR") ?? "", bookId);

	public static void FetchBook(string bookId, Action<string, bool> onLoad) =>
		onLoad(bookId, Environment.GetEnvironmentVariable("GBNCLOUD_DIR") != null && Directory.Exists(Book(bookId)));

	/// <summary>Fills T's public fields from the sheet's rows, by the header's field names.</summary>
	public static T[] ReadSheet<T>(string bookId, string sheet)
	{
		using var reader = new CsvReader(File.OpenText(Path.Combine(Book(bookId), sheet + ".csv")),
			new CsvConfiguration(CultureInfo.InvariantCulture) { MemberTypes = MemberTypes.Fields });
		return reader.GetRecords<T>().ToArray();
	}
}

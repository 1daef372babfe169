/*
 * Integer save slots; Write overwrites the file with them as a JSON array.
 */
namespace main
{
	using System.IO;
	using System.Text.Json;

	// セーブデータ
	public class Save
	{
		public int[] ints;

		public void Write(string path)
		{
			File.WriteAllText(path, JsonSerializer.Serialize(ints));
		}
	}
}

/*
 * Parses comma-separated text from a file path, a stream or a StringBuilder into rows of string
 * fields. Every constructor wraps its source in a single StreamReader. ReadRow pulls physical
 * lines until a record is complete, and ReadToEnd calls ReadRow until it returns null. The
 * quoted-field flag lives on the instance, so it carries across the lines of one record. Dispose
 * closes the reader and drops it, while Close only closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Csv読み込み用クラス
/// </summary>
public class CsvReader : IDisposable
{
	/// <summary>
	/// データ読み込みストリーム
	/// </summary>
	private StreamReader stream = null;

	/// <summary>
	/// フィールドが「"」で囲われているかを判定する値
	/// </summary>
	private bool isQuotedField = false;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="path">ファイルパス</param>
	public CsvReader(string path) : this(path, Encoding.Default) {
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="path">ファイルパス</param>
	/// <param name="encoding">テキストの文字コード</param>
	public CsvReader(string path, Encoding encoding) {
		this.stream = new StreamReader(path, encoding);
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="stream">ストリーム</param>
	public CsvReader(Stream stream) {
		this.stream = new StreamReader(stream);
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="data">データ</param>
	public CsvReader(StringBuilder data) {
		// The text is encoded as UTF-16 and read back with the same encoding, so the characters
		// round-trip unchanged.
		byte[] byData = System.Text.Encoding.Unicode.GetBytes(data.ToString());
		System.IO.MemoryStream _s = new System.IO.MemoryStream(byData);
		this.stream = new StreamReader(_s, System.Text.Encoding.Unicode);

	}
	/// <summary>
	/// Csvデータを最後まで読み込む
	/// </summary>
	/// <returns>
	/// Csvから読み込んだデータ。
	/// 行数、フィールド数は固定ではなくCsvデータに依存。
	/// </returns>
	public List<List<string>> ReadToEnd() {
		List<List<string>> result = new List<List<string>>();

		List<string> row = new List<string>();
		// An empty source yields an empty list, because the first ReadRow already returns null.
		while ((row = this.ReadRow()) != null) {
			result.Add(row);
		}

		return result;
	}

	/// <summary>
	/// Csvデータを１行読み込む
	/// </summary>
	/// <returns>Csvから読み込んだデータ。</returns>
	public List<string> ReadRow() {
		StreamReader reader = this.stream;
		string currLine = string.Empty;

		List<string> row = new List<string>();
		StringBuilder columnStr = new StringBuilder();

		// One record can span several physical lines when a quoted field contains line breaks.
		// Example: the line a,"b,c",d gives the fields a, b,c and d.
		while ((currLine = reader.ReadLine()) != null) {
			for (int i = 0; i < currLine.Length; i++) {
				char c = currLine[i];

				//列区切り文字
				if (c == ',' && !this.isQuotedField) {
					row.Add(columnStr.ToString());
					columnStr = new StringBuilder();
					continue;
				}

				// 文字列で「"」で囲われている場合
				if (c == '"') {
					// A quote opens a quoted field only when it is the first character of that
					// field.
					if (!this.isQuotedField && columnStr.Length == 0) {
						this.isQuotedField = true;
						continue;
					} else if (i + 1 >= currLine.Length) {
						this.isQuotedField = false;
						continue;
					}

					char nextChar = currLine[i + 1];
					// A doubled quote becomes one literal quote. A quote followed by a comma
					// closes the field and consumes the comma. A quote followed by any other
					// character is dropped.
					if (nextChar == '"') {
						// エスケープされた「"」
						columnStr.Append('"');
						i++;
					} else if (nextChar == ',' && this.isQuotedField) {
						this.isQuotedField = false;
						i++;
						row.Add(columnStr.ToString());
						columnStr = new StringBuilder();
					}
					continue;
				}

				columnStr.Append(c);
			}

			//フィールド終了
			if (this.isQuotedField) {
				columnStr.Append(System.Environment.NewLine);
			} else {
				row.Add(columnStr.ToString());
				return row;
			}
		}

		// At end of stream this returns null, even if a quoted field was still open, and any
		// partial row is discarded.
		return null;
	}

	/// <summary>
	/// ファイルを閉じる
	/// </summary>
	public void Close() {
		if (this.stream == null) { return; }
		this.stream.Close();
	}

	/// <summary>
	/// リソースの解放(IDisposable)
	/// </summary>
	public void Dispose() {
		// Setting stream to null after disposal makes later Close or Dispose calls return early.
		if (this.stream == null) { return; }
		this.stream.Close();
		this.stream.Dispose();
		this.stream = null;
	}
}

/*
 * Helpers for conditional HTTP downloads with WWW: reading a status code from the error string,
 * turning saved response headers into request headers, and keeping headers in a tab-separated text
 * file. SaveHeadersToPath uppercases keys, which is why the request builder looks up LAST-MODIFIED
 * and ETAG in capitals.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class WWWHelper {
	public enum StatusCode {
		UNKNOWN			= 0,
		OK				= 200,
		NOT_MODIFIED	= 304,
	}

	public static int ExtractStatusCode (WWW www) {		
		// With no error the response is taken as 200 OK.
		int statusCode = (int)StatusCode.OK;
		if (!string.IsNullOrEmpty (www.error)) {
			// An error string that begins with a three-digit code, for example "304 Not Modified",
			// yields that code; any other error yields UNKNOWN.
			if (www.error.Length < 3 || !System.Int32.TryParse(www.error.Substring (0, 3), out statusCode)) {
				statusCode = (int)StatusCode.UNKNOWN;
			}
		}
		return statusCode;
	}

	public static Dictionary<string, string> CreateHttpRequestHeadersFromPreviousHeaders (Dictionary<string, string> prevHeaders) {
		// A null dictionary gives null, but one holding neither key gives an empty dictionary.
		if (prevHeaders == null) {
			return null;
		}
		Dictionary<string, string> requestHeaders = new Dictionary<string, string> ();
		if (prevHeaders.ContainsKey ("LAST-MODIFIED")) {
			requestHeaders ["If-Modified-Since"] = prevHeaders ["LAST-MODIFIED"];
		}
		if (prevHeaders.ContainsKey ("ETAG")) {
			// The stored ETag value goes out under the header name ETAG as it is.
			requestHeaders ["ETAG"] = prevHeaders ["ETAG"];
		}
		return requestHeaders;
	}

	public static Dictionary<string, string> LoadHeadersFromPath (string path) {
		if (!File.Exists (path)) {
			return null;
		}
		Dictionary<string, string> headers = new Dictionary<string, string> ();
		StreamReader reader = null;
		try {
			char[] separator = { '\t' };
			reader = new StreamReader (path, Encoding.UTF8);
			while (reader.Peek () >= 0) {
				string line = reader.ReadLine ();
				// A limit of 2 keeps later tabs inside the value. Lines without a tab are skipped,
				// and a repeated key keeps its last value.
				string[] elements = line.Split (separator, 2);
				if (elements.Length == 2) {
					headers [elements [0]] = elements [1];
				}
			}
		} finally {
			if (reader != null) {
				reader.Close ();
			}
		}
		return headers;
	}
	
	public static void SaveHeadersToPath (string path, Dictionary<string, string> headers) {
		StreamWriter writer = null;
		try {
			// false overwrites any existing file instead of appending to it.
			writer = new StreamWriter (path, false, Encoding.UTF8);
			foreach (KeyValuePair<string, string> pair in headers) {
				// Each line is the uppercased key, a tab, then the value, so Last-Modified is
				// saved as LAST-MODIFIED.
				writer.WriteLine (string.Format ("{0}\t{1}", pair.Key.ToUpper (), pair.Value));
			}
		} finally {
			if (writer != null) {
				writer.Close ();
			}
		}
	}
}

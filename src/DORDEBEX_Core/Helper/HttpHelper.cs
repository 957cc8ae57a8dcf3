/*
 * Sends one POST with a fresh HttpClient and gives back the response body, or null on any failure.
 */
using System.Text;

namespace DORDEBEX_Core.Helper
{
    public static class HttpHelper
    {
        /// <summary>
        /// POST请求，失败返回null
        /// </summary>
        public static async Task<string> PostAsync(string url, string body, string contentType, Dictionary<string, string> headers)
        {
            try
            {
                using HttpClient client = new HttpClient();
                // headers must not be null; each entry becomes a default request header.
                foreach (var header in headers) client.DefaultRequestHeaders.Add(header.Key, header.Value);
                HttpResponseMessage response = await client.PostAsync(url, new StringContent(body, Encoding.UTF8, contentType));
                // A non-success status yields null, the same as a thrown exception, so callers
                // cannot tell the two apart.
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

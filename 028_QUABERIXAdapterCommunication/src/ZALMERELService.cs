/*
 * Logs a user in over HTTP and, on success, builds and stores the user's business credential.
 * Initialize stores a host and a permission address in the two properties, and AuthUserLogin and
 * GetCredential read them, so Initialize has to run first. AuthUserLogin sends a GET to Host,
 * turns a non-OK status into an error result and parses the JSON body. On success it calls
 * GetCredential, which queries PermissionUrl and builds a BusinessCredential that is handed to
 * Authentication.Instance. Every failure path returns a value rather than throwing.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QUABERIX.Adapter.Communication
{

    /// <summary>
    /// ZALMEREL Service
    /// </summary>
    public class ZALMERELService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZALMERELService()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
        }

        /// <summary>
        /// ZALMEREL host
        /// </summary>
        public string Host { get; private set; }

        /// <summary>
        /// Business permission url(get only)
        /// </summary>
        public string PermissionUrl { get; private set; }

        /// <summary>
        /// Initialize zalmerel service(should be call before every operation)
        /// </summary>
        /// <param name="host"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(string host, string permissionUrl)
        {
            // Nothing is checked here; a null or wrong value only shows up when a later request is
            // built from it.
            this.Host = host;
            this.PermissionUrl = permissionUrl;
        }

        /// <summary>
        /// User login zalmerel system
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="businsysNo"></param>
        /// <param name="ip"></param>
        /// <param name="mac"></param>
        /// <param name="hdSerial"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZALMERELResponse<ZALMERELLoginResponse> AuthUserLogin(string username,
            string password, int? businsysNo = null, string ip = null,
            string mac = null, string hdSerial = null, string version = null)
        {
            Request request = new Request()
            {
                Domain = Host,
                Resource = cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(220),
                Method = MethodType.GET
            };
            request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(270), username);
            request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(300), password);
            // Each optional argument is sent only when it is non-null, so the server sees it as
            // absent rather than empty.
            if (businsysNo != null)
            {
                request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(330), businsysNo.ToString());
            }
            if (ip != null)
            {
                request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(356), ip);
            }
            if (mac != null)
            {
                request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(380), mac);
            }
            if (hdSerial != null)
            {
                request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(406), hdSerial);
            }
            if (version != null)
            {
                request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(434), version);
            }
            Response response = request.GetResponse();
            // Transport-level failures are reported with the numeric HTTP status, so a 404 gives
            // ErrorCode 404, ErrorInfo "NotFound" and the raw body as ErrorExtInfo.
            if (response.Status != HttpStatusCode.OK)
            {
                return new ZALMERELResponse<ZALMERELLoginResponse>()
                {
                    ErrorCode = (int)response.Status,
                    ErrorInfo = response.Status.ToString(),
                    ErrorExtInfo = response.Content
                };
            }
            ZALMERELResponse<ZALMERELLoginResponse> result = null;
            try
            {
                //process and store response
                result = JsonConvert.DeserializeObject<ZALMERELResponse<ZALMERELLoginResponse>>
                    (response.Content);
                // Only an ErrorCode of int.MinValue counts as success and is rewritten to 0. Any
                // other code is returned as deserialized, and no credential is set.
                if (result.ErrorCode == int.MinValue)
                {
                    //success
                    result.ErrorCode = 0;
                    // The body is parsed a second time as a JObject because the login data sits as
                    // the first element of an array under a fixed key. A missing key or an empty
                    // array throws and is handled below.
                    var data = JObject.Parse(response.Content)[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(458)][0];
                    result.Response = data.ToObject<ZALMERELLoginResponse>();
                    // The login name is used as the operator code. GetCredential never throws, so
                    // a failed permission lookup still leaves the login successful, with the
                    // fallback credential stored.
                    BusinessCredential credential = GetCredential(username);
                    Authentication.Instance.SetCredential(credential);
                }
            }
            catch (Exception ex)
            {
                // This also covers a body that deserializes to null, since reading
                // result.ErrorCode then throws. All such cases collapse to ErrorCode -1.
                result = new ZALMERELResponse<ZALMERELLoginResponse>()
                {
                    ErrorCode = -1,
                    ErrorInfo = cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(470),
                    ErrorExtInfo = ex.Message
                };
            }

            return result;
        }

        /// <summary>
        /// get permission with token and gen business credential
        /// </summary>
        /// <param name="operatorCode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BusinessCredential GetCredential(string operatorCode)
        {
            // No Resource is set, so the request goes straight to the configured permission
            // address.
            Request request = new Request()
            {
                Domain = PermissionUrl,//self service path
                Method = MethodType.GET
            };
            request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(0), operatorCode);
            request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(488), cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(506));
            // A fresh GUID is generated on each call, so no two permission requests carry the same
            // value for this parameter.
            request.AddParameters(cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(528), System.Guid.NewGuid().ToString());
            try
            {
                Response response = request.GetResponse();
                if (response.Status != HttpStatusCode.OK)
                {
                    // A non-OK status is turned into an exception so that it reaches the same
                    // fallback as a parse failure.
                    throw new WebException(response.Status.ToString());
                }
                JObject json = JObject.Parse(response.Content);
                BusinessCredential credential = new BusinessCredential();
                var data = json[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(458)][0];
                credential.OperatorCode = (data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(0)]).Value<string>();
                credential.OperatorName = (data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(30)]).Value<string>();
                credential.OrgCode = (data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(104)]).Value<string>();
                credential.OrgName = (data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(124)]).Value<string>();
                credential.NickName = (data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(60)]).Value<string>();
                credential.UserType = (data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(82)]).Value<string>();
                credential.UserToken = (data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(144)]).Value<string>();
                //get permissions
                foreach (var item in data[cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(542)][0][cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(572)][0])
                {
                    // Each property of the first object in the nested array is one permission, and
                    // its name is split on ':'. For "a:b", Menu is "a" and Function is "b". For
                    // "a:b:c", the third part is dropped. A name without a colon throws at
                    // parts[1], which discards the whole credential in favour of the fallback.
                    JProperty property = (JProperty)item;
                    //add into permission collection
                    BusinessPermission permission = new BusinessPermission();
                    string[] parts = property.Name.Split(':');
                    permission.Menu = parts[0];
                    permission.Function = parts[1];
                    permission.Value = property.Value.ToString();
                    credential.Permissions.Add(permission);
                }
                return credential;
            }
            catch
            {
                // The fallback keeps only the caller's operator code and two fixed organisation
                // values. The token, the names and the permission list are left at their defaults.
                return new BusinessCredential()
                {
                    OrgCode = cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(194),
                    OrgName = cUc1L0af6TJZvQ3LRS.SAeoVYLB3iaXcNu4uu.O0ciSPwMbB(208),
                    OperatorCode = operatorCode
                };
            }
        }

    }

}

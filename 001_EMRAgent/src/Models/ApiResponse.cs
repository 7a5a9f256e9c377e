/*
 * Builds the envelope the agent returns from its API: a RESULT code (OK, EMPTY, ERROR or
 * EXCEPTION), a TITLE and MESSAGE, debug and detail text, and a DATA string. Static factories fill
 * it in. Factories that take a payload serialize it to JSON with Newtonsoft. Success and Except
 * store that JSON as is, while Succ, Empty<T> and Exception<T> pass it through
 * EncryptionHp.Encrypt first. Factories with a try block turn a serialization or encryption
 * failure into an ERROR envelope instead of throwing.
 */
using System;
using Newtonsoft.Json;
using EMRAgent.Helpers;

namespace EMRAgent.Models
{
    public class ApiResponse
    {
        public string RESULT { get; set; }
        public string TITLE { get; set; }
        public string MESSAGE { get; set; }
        public string MESSAGE_DEBUG { get; set; }
        public string MESSAGE_DETAIL { get; set; }
        public string TIME_STAMP { get; set; }
        public string DATA { get; set; }

        public ApiResponse()
        {
            // Stamped when the object is created, not when it is sent; the time part uses a colon
            // before four fractional digits, e.g. 09:15:42:0371.
            TIME_STAMP = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff");
        }

        //RESULT: OK
        public static ApiResponse Success<T>(T data)
        {
            try
            {
                // A null payload gives DATA "" rather than null, unlike Empty and the error
                // factories.
                if (data == null)
                {
                    return new ApiResponse
                    {
                        RESULT = "OK",
                        DATA = ""
                    };
                }
                else
                {
                    // Plain JSON that the receiver can read without EncryptionHp; Succ below is
                    // the encrypted twin.
                    string jsonData = JsonConvert.SerializeObject(data);
                    return new ApiResponse
                    {
                        RESULT = "OK",
                        DATA = jsonData
                    };
                }
            }
            catch (Exception ex)
            {
                // The failure is folded into an ERROR envelope whose debug text holds the
                // exception message and stack trace, so callers never see the exception itself.
                return Error("API 응답 암호화 실패", $"{ex.Message} {ex.StackTrace}");
            }
        }

        //RESULT: OK
        public static ApiResponse Succ<T>(T data)
        {
            try
            {
                if (data == null)
                {
                    return new ApiResponse
                    {
                        RESULT = "OK",
                        DATA = ""
                    };
                }
                else
                {
                    // Same shape as Success, but DATA holds the encrypted JSON text, so the
                    // receiver must decrypt it before parsing.
                    string encryptedData = EncryptionHp.Encrypt(JsonConvert.SerializeObject(data));
                    return new ApiResponse
                    {
                        RESULT = "OK",
                        DATA = encryptedData
                    };
                }
            }
            catch (Exception ex)
            {
                return Error("API 응답 암호화 실패", $"{ex.Message} {ex.StackTrace}");
            }
        }

        //RESULT: EMPTY
        public static ApiResponse Empty(string message = "데이터가 존재하지 않습니다.", string title = "알림")
        {
            return new ApiResponse
            {
                RESULT = "EMPTY",
                TITLE = title,
                MESSAGE = message,
                DATA = null
            };
        }

        //RESULT: EMPTY
        public static ApiResponse Empty<T>(T data, string message = "데이터가 존재하지 않습니다.", string title = "알림")
        {
            try
            {
                // Unlike the OK factories, a null payload here leaves DATA null, not "".
                if (data == null)
                {
                    return new ApiResponse
                    {
                        RESULT = "EMPTY",
                        TITLE = title,
                        MESSAGE = message,
                        DATA = null
                    };
                }
                else
                {
                    string encryptedData = EncryptionHp.Encrypt(JsonConvert.SerializeObject(data));
                    return new ApiResponse
                    {
                        RESULT = "EMPTY",
                        TITLE = title,
                        MESSAGE = message,
                        DATA = encryptedData
                    };
                }
            }
            catch (Exception ex)
            {
                return Error("API 응답 암호화 실패", $"{ex.Message} {ex.StackTrace}");
            }
        }

        //RESULT: ERROR
        public static ApiResponse Error(string message, string debugMessage, string title = "알림", string messageDetail = "")
        {
            return new ApiResponse
            {
                RESULT = "ERROR",
                TITLE = title,
                MESSAGE = message,
                MESSAGE_DEBUG = debugMessage,
                MESSAGE_DETAIL = messageDetail,
                DATA = null
            };
        }

        //RESULT: ERROR
        public static ApiResponse Error(string message, Exception ex)
        {
            // TITLE is fixed and MESSAGE_DETAIL is left unset; only the exception's message goes
            // into MESSAGE_DEBUG, with no stack trace.
            return new ApiResponse
            {
                RESULT = "ERROR",
                TITLE = "알림",
                MESSAGE = message,
                MESSAGE_DEBUG = ex.Message ?? "",
                DATA = null
            };
        }

        //RESULT: EXCEPTION
        public static ApiResponse Exception(string message, string title = "알림", string messageDetail = "")
        {
            return new ApiResponse
            {
                RESULT = "EXCEPTION",
                TITLE = title,
                MESSAGE = message,
                MESSAGE_DETAIL = messageDetail,
                DATA = null
            };
        }

        //RESULT: EXCEPTION
        public static ApiResponse Exception<T>(
            string message, 
            string title,
            T data
            )
        {
            // There is no try block here, so a serialization or encryption failure reaches the
            // caller instead of becoming an ERROR envelope.
            string encryptedData = EncryptionHp.Encrypt(JsonConvert.SerializeObject(data));
            return new ApiResponse
            {
                RESULT = "EXCEPTION",
                TITLE = title,
                MESSAGE = message,
                DATA = encryptedData
            };
        }

        //RESULT: EXCEPTION
        public static ApiResponse Except<T>(
            string message,
            string title,
            T data
            )
        {
            // Unencrypted counterpart of Exception<T>, also with no exception handling.
            string jsonData = JsonConvert.SerializeObject(data);
            return new ApiResponse
            {
                RESULT = "EXCEPTION",
                TITLE = title,
                MESSAGE = message,
                DATA = jsonData
            };
        }

    }
}

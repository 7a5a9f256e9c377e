/*
 * Sends hospital, waiting-list and called-patient data to the front-desk service only when
 * Configs.CRMService is Torvevo, creating a new Torvevo client for every call. Any other setting
 * gets an exception response and nothing is sent.
 */
using System.Threading.Tasks;
using EMRAgent.Common;
using EMRAgent.EasyDesk;
using EMRAgent.Models;

namespace EMRAgent.Helpers
{
    /// <summary>
    /// 설정된 EasyDesk 서비스(Configs.CRMService)로 병원정보, 대기목록, 호출환자를 보낸다.
    /// </summary>
    public class EasyDeskHp
    {
        private const string NotUseMessage = "EasyDesk 서비스를 사용하지 않습니다.";

        public async Task<ApiResponse> UpdateHospital(Hospital body)
        {
            if (Configs.CRMService == EasyDeskService.Torvevo)
                return await new Torvevo().UpdateHospital(body);
            // The setting is read on each call, so changing it takes effect without rebuilding
            // this helper.
            return ApiResponse.Exception(NotUseMessage);
        }

        public async Task<ApiResponse> UpdateWaiting(WaitingPatients body)
        {
            if (Configs.CRMService == EasyDeskService.Torvevo)
                return await new Torvevo().UpdateWaiting(body);
            return ApiResponse.Exception(NotUseMessage);
        }

        public async Task<ApiResponse> UpdateCallPati(CallPati body)
        {
            if (Configs.CRMService == EasyDeskService.Torvevo)
                return await new Torvevo().UpdateCallPati(body);
            return ApiResponse.Exception(NotUseMessage);
        }
    }
}

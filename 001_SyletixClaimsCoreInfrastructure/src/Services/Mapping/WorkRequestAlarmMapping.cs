/*
 * Converts work-request alarm records between the fetched DTOs, the domain entity, and the display
 * and post DTOs. Each method copies Number, Phone, Characteristic and User into a new object. The
 * two MapToDomain overloads differ in where Id and WorkRequestId come from. The outbound mappers
 * leave out WorkRequestId.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class WorkRequestAlarmMapping
    {
        public static WorkRequestAlarm MapToDomain(this WorkRequestAlarmGetDto workRequestAlarm)
        {
            // Id is not assigned here, so the entity keeps its type's default Id, while
            // WorkRequestId is read from the DTO.
            return new WorkRequestAlarm
            {
                WorkRequestId = workRequestAlarm.WorkRequestId,
                Number = workRequestAlarm.Number,
                Phone = workRequestAlarm.Phone,
                Characteristic = workRequestAlarm.Characteristic,
                User = workRequestAlarm.User
            };
        }

        public static WorkRequestAlarm MapToDomain(this WorkRequestAlarmDto workRequestAlarm,int workRequestId)
        {
            // WorkRequestId comes from the caller's argument, not the DTO. MapToDto followed by
            // this overload with the same id rebuilds all six fields.
            return new WorkRequestAlarm
            {
                Id = workRequestAlarm.Id,
                WorkRequestId = workRequestId,
                Number = workRequestAlarm.Number,
                Phone = workRequestAlarm.Phone,
                Characteristic = workRequestAlarm.Characteristic,
                User = workRequestAlarm.User
            };
        }

        public static WorkRequestAlarmDto MapToDto(this WorkRequestAlarm workRequestAlarm)
        {
            return new WorkRequestAlarmDto
            {
                Id = workRequestAlarm.Id,
                Number = workRequestAlarm.Number,
                Phone = workRequestAlarm.Phone,
                Characteristic = workRequestAlarm.Characteristic,
                User = workRequestAlarm.User
            };
        }

        public static WorkRequestAlarmPostDto MapToPostDto(this WorkRequestAlarm workRequestAlarm)
        {
            // Neither Id nor WorkRequestId is sent.
            return new WorkRequestAlarmPostDto
            {
                Number = workRequestAlarm.Number,
                Phone = workRequestAlarm.Phone,
                Characteristic = workRequestAlarm.Characteristic,
                User = workRequestAlarm.User
            };
        }

    }
}

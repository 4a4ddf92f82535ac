/*
 * Contract describing a report job: file type, frequency, status, download URL, error text, and
 * optional start and finish times.
 */
using Core.Business.Enums.ERP;
using System;

namespace Core.Business;

public interface IReportWorker
{
    ReportFileType FileType { get; set; }
    ReportFrequencyType FrequencyType { get; set; }
    ReportStatus Status { get; set; }
    string DownloadUrl { get; set; }
    string Error { get; set; }
    DateTime? StartDate { get; set; }
    DateTime? FinishedDate { get; set; }
}
